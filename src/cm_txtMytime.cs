using UnityEngine;



public class cm_txtMytime : MonoBehaviour {
	
	// 시간 출력 텍스트 오브젝트 
	private SpriteText text;
	
	// Use this for initialization
	void Start () {
		// Always shows the fixed value 10, padded to two digits.
		text = GetComponent<SpriteText>();
		
		string time_text = string.Format("{0:00}", 10);
		text.Text = time_text;
	}
}
