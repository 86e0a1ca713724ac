using UnityEngine;

/// <summary>
/// Turns the local player's stats (with worn items, Util.Get_MyAbility) into the factors each event
/// plays with. A stat counts by its share of STAT_FULL: 0 gives the first value of its range,
/// STAT_FULL and above the second, and between them it goes in a straight line. A new character
/// (200, main stat 250) is about a fifth of the way.
/// </summary>
public class StatInfluence
{
	private const float STAT_FULL = 1000.0f;

	private float Scale(BASE_STATE stat, float atZero, float atFull)
	{
		float value = Util.Get_MyAbility(BaseGame.myLineNumber, stat, BASE_VALUE.NUM);
		return Mathf.Lerp(atZero, atFull, Mathf.Clamp01(value / STAT_FULL));
	}

	// Archery: sight speed, ArcManager uses it as value * 0.01 + 0.2.
	public float GetArchery_ACC() { return Scale(BASE_STATE.ACC, 20.0f, 80.0f); }
	// Archery: how near the zoom-in camera comes to the target (depth of its last point).
	public float GetArchery_BAL() { return Scale(BASE_STATE.BAL, 2.0f, 6.0f); }
	// Archery: seconds of steady aim before the sight starts to shake.
	public float GetArchery_MND() { return Scale(BASE_STATE.MND, 3.0f, 12.0f); }
	// Archery: greatest shake of the sight.
	public float GetArchery_STR() { return Scale(BASE_STATE.STR, 0.4f, 0.05f); }

	// Double trap: seconds the second and third clay of a turn come earlier.
	public float GetDoubleTrap_ACC() { return Scale(BASE_STATE.ACC, 0.0f, 0.5f); }
	public float GetDoubleTrap_BAL() { return Scale(BASE_STATE.BAL, 0.8f, 1.2f); }
	// Double trap: the clay's speed from its default speed; a flexible shooter sees slower clays.
	public float GetDoubleTrap_FLX(float basic) { return basic * Scale(BASE_STATE.FLX, 1.2f, 0.8f); }
	// Double trap: the recoil kick of the sight after a shot.
	public float GetDoubleTrap_MND() { return Scale(BASE_STATE.MND, 2.0f, 0.5f); }

	// Kayak: factor of the lean limit (40 degrees at 1) and of the eskimo-roll chance.
	public float GetKayakhery_ACC() { return Scale(BASE_STATE.ACC, 0.8f, 1.2f); }
	// Kayak: factor of the forward speed.
	public float GetKayakhery_AGI() { return Scale(BASE_STATE.AGI, 0.8f, 1.2f); }
	// Kayak: factor of the lean bands.
	public float GetKayakhery_BAL() { return Scale(BASE_STATE.BAL, 0.8f, 1.2f); }
	// Kayak: the speed factor reached at the end of the course.
	public float GetKayakhery_MND() { return Scale(BASE_STATE.MND, 0.9f, 1.3f); }
}
