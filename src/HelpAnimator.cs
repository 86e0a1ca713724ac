using System.Collections;
using UnityEngine;

/// <summary>
/// Animation of a help or guide picture. Reset plays it again from its start after a delay.
/// </summary>
public class HelpAnimator : MonoBehaviour
{
	public void Reset(float delay)
	{
		StopAllCoroutines();
		animation.Stop();
		StartCoroutine(PlayAfter(delay));
	}

	IEnumerator PlayAfter(float delay)
	{
		yield return new WaitForSeconds(delay);
		animation.Rewind();
		animation.Play();
	}
}
