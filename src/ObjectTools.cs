/*
 * Static helpers that find, create and wire up Unity objects by name or by Resources path. Most
 * lookups go through GameObject.Find for a root and then findChild for a named descendant, so the
 * names passed in must match the scene hierarchy exactly. Animation clips and prefabs are loaded
 * from Resources and attached to a given object. Button and panel helpers start named transitions,
 * change states and register input delegates on UI components. Other objects are reached by name
 * through SendMessage.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;


public class ObjectTools{
	public ObjectTools(){}
	private static Dictionary<string,int> dp;
	
	/// <summary>
	/// Loads the clip from its Resources path and registers it under the last path segment, which
	/// is also returned so callers can refer to it. For example, "Anim/Hero/run" is added as "run";
	/// a path with no slash is used whole.
	/// </summary>
	public static string AddAnymationClip(GameObject destObject , string clipname , WrapMode wrapMode)
	{
		AnimationClip tempClip = (AnimationClip)Resources.Load(clipname, typeof(AnimationClip));

        string[] subStr  = clipname.Split('/');
        string realname = null;  

        if(subStr.Length == 1)  
        {
        	realname = subStr[0]; 
        }else
        {
        	realname = subStr[subStr.Length -1];
        }
       
        destObject.animation.AddClip(tempClip, realname);
        destObject.animation[realname].wrapMode = wrapMode;
        return  realname;                 
		
	}

	// search some node of ui tree
	public static GameObject findChild (GameObject pRoot, string pName)
	{
		Transform[]  tarr = pRoot.GetComponentsInChildren<Transform>();	
		foreach (Transform t in tarr)
		{
			if (t != null && t.name == pName) 
			{
				return t.gameObject;
			}
		}

		return null;
	}

	/// <summary>
	/// Same search as the overload above, but the caller chooses whether inactive descendants are
	/// searched.
	/// </summary>
	public static GameObject findChild (GameObject pRoot, string pName,bool includeInactive)
	{
		Transform[]  tarr = pRoot.GetComponentsInChildren<Transform>(includeInactive);	
		foreach (Transform t in tarr)
		{
			if (t != null && t.name == pName) 
			{
				return t.gameObject;
			}
		}
		
		return null;
	}
	
	public static GameObject[] getfindChilds (GameObject pRoot)
	{
        GameObject[] result; 
		Transform[]  tarr = pRoot.GetComponentsInChildren<Transform>();

        if(tarr.Length > 0)
        {     
           // The first entry is pRoot's own Transform, so the array is one shorter and holds only
           // descendants.
           result = new GameObject[tarr.Length-1];
	       for (int i=1; i<tarr.Length; i++)
	       {
	         result[i-1] = tarr[i].gameObject;
	       }
	       return result;
        }
		
	 return null;
	}
	//add obj
	public static GameObject addChildObject(GameObject  parentObject ,string  childResname) {	
		GameObject  objTemp =(GameObject) GameObject.Instantiate((GameObject)Resources.Load(childResname, typeof(GameObject)));	 
		if(objTemp == null)
			Debug.Log("objTemp is null");		
		objTemp.transform.parent = parentObject.transform;
		objTemp.transform.localPosition = new   Vector3(0,0,0);
        objTemp.transform.localRotation = Quaternion.identity;
		return objTemp;          
	}
	public static GameObject addChildObject(GameObject parentObj,GameObject childObj){
		childObj.transform.parent = parentObj.transform;
		childObj.transform.localPosition=new Vector3(0,0,0);
		childObj.transform.localRotation=Quaternion.identity;
		return childObj;
	}

	
	/// <summary>
	/// Clears the blockInput flag on the UIManager of the object named "UI Manager", if that object
	/// exists.
	/// </summary>
	public static void init_blockInput()
	{
        //block ui input	
         
		GameObject manager = GameObject.Find("UI Manager");		
		if(manager != null)
         manager.GetComponent<UIManager>().blockInput =false;
		
	}
	// on/off scrollBar
	public static void init_scrollBar(UISlider _bar,int _mincount,int _current)
	{
         if(_mincount < _current)
		 {
		  	_bar.Hide(false);
		 }else
		 {
		     _bar.Hide(true);		 
		 }
		 
	}
	
	
	//---state management---------										 
	
	public static void startTransition(int state,int fromstate,GameObject root,string objectName,string objType)
	{
	  GameObject target ;
	  EZTransitionList[] transTemp = null ;
	  target  = findChild(root,objectName);
	  																
	   
	   switch(objType)
		{
		case "UIButton":
			UIButton btn =(UIButton) target.GetComponent(objType);
		    transTemp = btn.transitions; 
		    btn.SetState(state);
			break;
		case "UIStateToggleBtn":
			UIStateToggleBtn stbtn =(UIStateToggleBtn) target.GetComponent(objType);
		   transTemp = stbtn.transitions; 
			break;
		default:
			return ;
		}
		
		//  transition  use   list :
		transTemp[state].list[fromstate].Start();
		
		
	}
	public static void startNormalFromOverTransition(GameObject root,string objectName,string objType)
	{
	   //override-->normal
	   startTransition(0,0,root,objectName,objType);
	}
	public static void startNormalFromDisabledTransition(GameObject root,string objectName,string objType)
	{
		//disable-->normal
		startTransition(0,2,root,objectName,objType);
	}
	
	//---panel use-----------------
	public static void panelBringInForward(string panelname)
	{
	GameObject tempNextPanel ;
	UIPanel comp_temp;
	tempNextPanel = GameObject.Find(panelname);
	comp_temp =(UIPanel) tempNextPanel.GetComponent("UIPanel");			
	comp_temp.StartTransition("Bring In Forward");		
	}	
	
	public static void panelDismissBack(string panelname)
	{
	    GameObject tempObj;
	    tempObj = GameObject.Find(panelname);
		
		UIPanel Temp = (UIPanel)tempObj.GetComponent("UIPanel");
		Temp.StartTransition("Dismiss Back");
	}
	
	public static void panelBringInBack(string panelname)
	{
		GameObject tempObj ;
	    
	    tempObj = GameObject.Find(panelname);
		
		UIPanel Temp = (UIPanel)tempObj.GetComponent("UIPanel");
		Temp.StartTransition("Bring In Back");
	}
	
	public static void panelDismissForward(string panelname)
	{
		GameObject tempObj;
	    tempObj = GameObject.Find(panelname);
		
		UIPanel Temp = (UIPanel)tempObj.GetComponent("UIPanel");
		Temp.StartTransition("Dismiss Forward");
	} 
	//for btn add script (use:link btn to a func)
	public static void root_AddDelegate(string _root,string _btn,EZInputDelegate dele)
	{
		GameObject root = GameObject.Find(_root);
		GameObject btn  = ObjectTools.findChild(root,_btn);
		addBtnDelegate(btn,dele);
	}
     public static void root_DelDelegate(string _root,string _btn ,EZInputDelegate dele)
	{
		GameObject root = GameObject.Find(_root);
		GameObject btn  = ObjectTools.findChild(root,_btn);
		removeBtnDelegate(btn,dele);
	}	
		
	public static void addBtnDelegate(GameObject obj,EZInputDelegate dele)
	{
		if(obj == null){
			Debug.Log(" obj is null !!");
			}
		UIButton temp = (UIButton)obj.GetComponent("UIButton");		
		temp.AddInputDelegate(dele);
	}
	
     public static void removeBtnDelegate(GameObject obj,EZInputDelegate dele)
	{
		UIButton temp = (UIButton)obj.GetComponent("UIButton");		
		temp.RemoveInputDelegate(dele);
	}
	//-----------------------
	
	//use call other  (A-method linker B)
	public static void Use_GameObj_Method(string _obj,string _method)
	{
		
		GameObject obj = GameObject.Find(_obj);
		if(obj != null){
		   obj.SendMessage(_method);
		}
	}
	
	 public static void Use_GameObj_Method(string _obj,string _method,int _sub)
	{
		
		GameObject obj = GameObject.Find(_obj);
		if(obj != null){
		   obj.SendMessage(_method, _sub);
		}
	}
	
}
