using UnityEngine;

/// <summary>
/// Drives a cinema camera along a spline (iTweenCameraMgmt plays it when its camera becomes the
/// active one). The spline runs through the children of SplineRoot in their order; the camera
/// goes from the first to the last in Duration seconds, facing along the path.
/// </summary>
public class SplineController : MonoBehaviour
{
	public GameObject SplineRoot;
	public float Duration = 10.0f;

	public void Play()
	{
		if (SplineRoot == null || SplineRoot.transform.childCount < 2)
			return;

		Transform[] nodes = new Transform[SplineRoot.transform.childCount];
		for (int i = 0; i < nodes.Length; i++)
		{
			nodes[i] = SplineRoot.transform.GetChild(i);
		}

		iTween.Stop(gameObject);
		transform.position = nodes[0].position;
		iTween.MoveTo(gameObject, iTween.Hash("path", nodes, "time", Duration, "easetype", iTween.EaseType.linear, "orienttopath", true));
	}

	public void Stop()
	{
		iTween.Stop(gameObject);
	}
}
