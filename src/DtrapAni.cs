/*
 * Wraps the legacy Animation component, remembering the last clip started so it is not cut off.
 */
using UnityEngine;

public class DtrapAni : MonoBehaviour {
	public	string	aniName;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	void	Awake()
	{
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Plays newAniName only when the remembered clip has stopped or bImmediately is set. A
	/// remembered "swi_error" clip is always replaced at once, after Stop halts every clip.
	/// </summary>
	public void AniStart(string newAniName, bool bImmediately)
	{
		if(aniName == "swi_error") { bImmediately = true;	}
		if(! animation.IsPlaying(aniName) || bImmediately)
		{
			if(bImmediately) { animation.Stop();	}
			aniName = newAniName;
			animation.Play(aniName);
		}
	}
	
	public void	StopAni()
	{	animation.Stop();		}
	
	
	public bool isPlaying(string nowAniName)
	{ return animation.IsPlaying(nowAniName);		}
	
	public void	ready(int kind)
	{
		if(kind == 0)
		{	animation.PlayQueued("chr_sho_wait_01");	}
		else
		{	animation.PlayQueued("chr_sho_wait_01");	}
		animation.Play();
	}
}
