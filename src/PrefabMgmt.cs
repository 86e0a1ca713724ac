/*
 * Static registry of spawned GameObjects. Add creates the list on first use and logs its size, and
 * Clear destroys every registered object and empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrefabMgmt {
    private static List<GameObject> list_ = null;

    public static void Clear()
    {		
		// Before the first Add there is nothing to destroy, so the call returns without logging.
		if(list_ == null)
			return;
		
        foreach (GameObject obj_ in list_)
        {
            GameObject.Destroy(obj_);
        }
        list_.Clear();

        Debug.Log("Clear");
    }

    public static void Add(GameObject obj_)
    {
        if (list_ == null)
        {
            list_ = new List<GameObject>();
        }

        list_.Add(obj_);
        Debug.Log("list size = " + list_.Count + " obj_ = " + obj_.name);
    }

}
