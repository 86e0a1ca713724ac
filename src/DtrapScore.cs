/// <summary>
/// Scoring of the double trap: one point for each broken clay. The combo counts the hits that
/// follow the first one of an unbroken run, so two hits in a row make a combo of 1; a miss starts
/// the run again. DtrapManager adds its 10 point bonus when the combo plus one equals the clay
/// total, i.e. on the last clay of a perfect game.
/// </summary>
public class DtrapScore
{
	private const int HIT_SCORE = 1;

	// Clays broken in a row.
	private int _run = 0;

	public int Combo
	{
		get { return (_run > 0) ? _run - 1 : 0; }
	}

	/// <summary>
	/// Returns the points of this shot and keeps the run going; a miss scores nothing and resets
	/// the run.
	/// </summary>
	public int AddScore(bool isHit)
	{
		if (!isHit)
		{
			ResetCombo();
			return 0;
		}

		_run++;
		return HIT_SCORE;
	}

	public void ResetCombo()
	{
		_run = 0;
	}
}
