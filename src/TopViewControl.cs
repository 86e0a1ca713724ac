using UnityEngine;

/// <summary>
/// Scroll list hook; changes to the list value are routed to ValueChangedDelegate.
/// </summary>
public class TopViewControl : MonoBehaviour {
    public UIScrollList list;
    public GameObject itemObj;
	// Use this for initialization
	void Start () {
	
        // Registered in Start, so list must be assigned in the inspector first.
        list.AddValueChangedDelegate(this.ValueChangedDelegate);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// 스크롤 이벤트
    /// </summary>
    /// <param name="obj">오브젝트, 아이템</param>
    private void ValueChangedDelegate(IUIObject obj)
    {
    }
    private void ListButtonPressed()
    {
        Debug.Log("1 button Pressed");
    }
    
}
