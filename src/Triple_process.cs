/// <summary>
/// Game process of the triple jump on "Game_Process": the state machine of the 100 m races.
/// </summary>
public class Triple_process : Athletics_process
{
}
