/*
 * Keeps this object across scene loads and fills the Animation component of the object named
 * AnimationHolder with every AnimationClip under the Resources folder "animation", adding one clip
 * per frame under its own name.
 */
using System.Collections;
using UnityEngine;

public class AnimationHolder : MonoBehaviour
{
	private Animation _animation;

	private void Start()
	{
		DontDestroyOnLoad(gameObject);
		
		_animation = GameObject.Find("AnimationHolder").gameObject.GetComponent<Animation>();
		
		StartCoroutine(Load(_animation));
	}

	private IEnumerator Load(Animation animation)
	{
		Object[] objs = Resources.LoadAll("animation", typeof(AnimationClip));
		
		for(int i = 0; i < objs.Length; i++)
		{
			animation.AddClip((AnimationClip)objs[i], objs[i].name);
			
			yield return null;
		}
		
		yield return null;
	}
}
