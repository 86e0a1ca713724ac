/*
 * Points the "1_Run100" child of the "FirstView" object at OnRun100, which only writes a log line;
 * the other On* handlers have empty bodies.
 */
using UnityEngine;

public class Controls : MonoBehaviour {

	public Controls()
	{
	}
	void Start () {
		Set_MethodToInvoke();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void Set_MethodToInvoke()
	{
		UIButton button=null;
		
		
		GameObject menu=GameObject.Find("FirstView");
		// Throws if either object is missing, because the Find and findChild results are used
		// without a null check.
		button=ObjectTools.findChild(menu,"1_Run100").GetComponent<UIButton>();
		button.scriptWithMethodToInvoke=this;
		button.methodToInvoke="OnRun100";
	}
	public void OnRun100()
	{
		Debug.Log("OnRun100");
	}
	public void OnHurdles()
	{
		
	}
	public void OnTripleJump()
	{
		
	}
	public void OnPolevault()
	{
		
	}
	
	
	
	
	public void OnButterfly()
	{
		
	}
	public void OnFreestyle()
	{
		
	}
	public void OnDoubletrap()
	{
		
	}
	public void OnArcher()
	{
		
	}
	public void OnKayak()
	{
		
	}
}
