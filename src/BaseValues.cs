/*
 * Holds a rank, a record, a view record and a list of set records that the constructor starts
 * empty.
 */
using UnityEngine;
using System.Collections.Generic;

//=======================================
//	STRUCT
//=======================================

public class BaseValues{
	public int rank;
	public int record;

	public int viewrecord;
	public List<int> set_record;
	public BaseValues(){
		record = 0;
		set_record = new List<int>();
	}
}
