/*
 * Plays the umpire clip chosen by using the UMPIRE_TYPE integer as an index into four clip names.
 */
using UnityEngine;

public class cm_umpire : MonoBehaviour {
	
	public void set_animation(UMPIRE_TYPE _type)
	{
		string[] _anametion = {"chr_umpire_sta","chr_umpire_set","chr_umpire_white_up","chr_umpire_red_up"};
		animation.Play(_anametion[(int)_type]);
	}
}
