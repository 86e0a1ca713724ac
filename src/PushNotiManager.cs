/*
 * Keeps one lazily created queue of notifications, each an id and a text. Update, called every
 * frame by LookupPushNoti, hands the oldest entry to LocalPushNotificationPanel, found by object
 * name, once that panel is not already showing, and then removes the entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemInfo
{
	public int _id;
	public string _text;
}

public class PushNotiManager
{
	private static PushNotiManager s_Instance = null;
	public static PushNotiManager instance()
	{
		if( s_Instance == null )
		{
			s_Instance = new PushNotiManager();
			s_Instance.Init();
		}
		
		return s_Instance;
	}
	
	~PushNotiManager()
	{
		Clear();
	}
	
	//-= compoent -=//
	private LocalPushNotificationPanel local_push;
	
	public List<ItemInfo> items;
	
	private void Init()
	{
		items = new List<ItemInfo>();
		Attached();
	}
	
	private void Clear()
	{
	}
	
	private bool Attached()
	{
		if (local_push==null) {
			GameObject root_ = GameObject.Find("LocalPushNotificationPanel");
			if (root_==null) return false;
			local_push = root_.GetComponent<LocalPushNotificationPanel>();
		}
		
		//-=can use=-//
		if (local_push) {
			return true;
		}
		
		return false;
	}
	
	public void Show()
	{
		if (local_push==null) {
			Attached();
			// Returns even if attaching just succeeded, so the first item is shown on a later
			// Update.
			return;
		}
		
		// isShow stays true from the start of a show until 1 s after dismissal, so only one
		// notification is on screen at a time.
		if (local_push.isShow) return;
		
		if (items.Count <=0) return;
		
		//-=tempo=-//
		ItemInfo item_ = items[0];
		
		int id = item_._id;
		string text = item_._text;
		
		local_push.ShowUI(id, text);
		items.RemoveAt(0); // 첫번째 아이템 삭제
	}
	
	//-= detatime =-//
	public void Update()
	{
		if (items.Count <=0) return;
		
		Show();
	}
	
	public void AddPushNoti(int id, string text)
	{
		ItemInfo item_ = new ItemInfo();
		item_._id = id;
		item_._text = text;
		items.Add(item_);
	}
	
	public void Test()
	{
		ItemInfo item_ = new ItemInfo();
		item_._id = 2101;
		item_._text = "2001";
		
		items.Add(item_);
	}
	

}
