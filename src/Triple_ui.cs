/// <summary>
/// Input and interface of the triple jump on "Game_Ui": those of the 100 m races.
/// </summary>
public class Triple_ui : Athletics_ui
{
}
