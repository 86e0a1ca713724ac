/*
 * Data holder for one 64-bit member id, with no behavior.
 */
using UnityEngine;

public class PPInfo
{
	public long memberid;
}
