/// <summary>
/// The data NewSaveLoad keeps: the best server rank of each slot and event, at
/// Util.Get_ArraySlotIndex(slot, game); 0 = none yet ("---").
/// </summary>
public class NewUserData
{
	public int[] best_rank = new int[3 * 9];
}
