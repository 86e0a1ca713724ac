/*
 * Keeps two static maps, one per gender, from a key to a list of object names. They are loaded
 * from the text resources prefabs/_female and prefabs/_male when instance() first runs. Each
 * resource line is split on '|': the first part becomes the key and the rest become the list.
 * getObjectName looks a name up by gender, key and index, returning an empty string on any miss.
 * GetGameTypeToEquipIdx uses it to find an equipped name containing given text.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

public class ItemList {
	private static Dictionary<string, List<string> > _itemFemale;
	private static Dictionary<string, List<string> > _itemMale;
	
	private static ItemList s_Instance = null;
	
	public Dictionary<string, List<string> > ItemFemale { get { return _itemFemale; } }	
	public Dictionary<string, List<string> > ItemMale { get { return _itemMale; } }

	public static ItemList instance() {
		if (s_Instance == null) {
			s_Instance = new ItemList();
			s_Instance.Load();
		}
		return s_Instance;
	}
	
	~ItemList() {
		clear();
	}
	
	public void Load() {
		clear();
		
		_itemFemale = new Dictionary<string, List<string>>();
		_itemMale = new Dictionary<string, List<string>>();
		loadResource(BaseChar.EN_GENDER.DEF_FEMALE, "_female");
		loadResource(BaseChar.EN_GENDER.DEF_MALE, "_male");
	}
	
	/// <summary>
	/// Any gender other than DEF_FEMALE uses the male map. Example: if a key maps to "a","b", index
	/// 1 gives "b" and index 2 gives an empty string.
	/// </summary>
	public string getObjectName(BaseChar.EN_GENDER gender_ , string keyname, int index) {
		
		if (gender_ == BaseChar.EN_GENDER.DEF_FEMALE) {
			if (_itemFemale == null) return string.Empty;
			if (_itemFemale.Count <= 0) return string.Empty;
			
			List<string> itemAR;
			_itemFemale.TryGetValue(keyname, out itemAR);
			if (itemAR == null) return string.Empty;
			if (itemAR.Count > index) {
				return itemAR[index];
			}
		}
		else {
			if (_itemMale == null) return string.Empty;
			if (_itemMale.Count <= 0) return string.Empty;
			
			List<string> itemAR;
			_itemMale.TryGetValue(keyname, out itemAR);
			if (itemAR == null) return string.Empty;
			if (itemAR.Count > index) {
				return itemAR[index];
			}
			
		}
		
		return string.Empty;
	}
	
	public string GetGameTypeToEquipIdx(string type, string include_, BaseChar playerAttrs_) {
		
		// The loop runs once per accessory entry, and an empty accessory list returns an empty
		// string without any lookup. An empty include_ matches every name, because IndexOf of an
		// empty string is 0.
		for (int j = 0; j < playerAttrs_._accessoryList.Count; j++) {
			int eqip_Index = playerAttrs_.FindAccessoryToStr(type);
			string s = getObjectName(playerAttrs_._gender, type, eqip_Index);
			if (s.IndexOf(include_) >= 0 || s.Equals(include_)) {
				return s;
			}
		}
		
		return string.Empty;
	}

	
	private void clear() {
		if (_itemFemale != null) {
			foreach(KeyValuePair<string, List<string>> f_pair in _itemFemale) {
				f_pair.Value.Clear();
			}
			
			_itemFemale.Clear();
			
		}
		_itemFemale = null;
		
		if (_itemMale != null) {
			foreach(KeyValuePair<string, List<string>> m_pair in _itemMale) {
				m_pair.Value.Clear();
			}
			_itemMale.Clear();
		}
		_itemMale = null;		
		
	}
	
	private void copydata(BaseChar.EN_GENDER gender_, string[] items) {
		
		int c = items.Length;
		List<string> NameAR = new List<string>();
		
		// Starts at 1 because items[0] is the key. A line with only a key produces an empty list
		// and is not stored, and a repeated key makes Dictionary.Add throw.
		for(int i = 1; i < c; i++) {
			NameAR.Add(items[i]);
		}
		
		if (NameAR.Count > 0) {
			if (gender_ == BaseChar.EN_GENDER.DEF_FEMALE)
				_itemFemale.Add(items[0], NameAR);
			else
				_itemMale.Add(items[0], NameAR);
		}
	}
	
	public void loadResource(BaseChar.EN_GENDER gender_, string dbname) {
		string filename= "prefabs/"+dbname;

		TextAsset bindata = (TextAsset)Resources.Load(filename, typeof(TextAsset));
		StringReader reader;
		string strdata;
		reader = new StringReader(bindata.text);
		while (true)
		{
			strdata = reader.ReadLine();
			if (strdata == null)
			{
				break;
			}
			string[] values = strdata.Split('|');
			copydata(gender_, values);
		}
	}
}
