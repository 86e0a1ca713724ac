/*
 * Character slot states numbered from 0: ROCK, then EMPTY, then USE.
 */
using UnityEngine; 
using System.Xml.Serialization;
 
public enum CHRSLOT_TYPE
{
	ROCK					= 0,
	EMPTY					,
	USE						,
}
