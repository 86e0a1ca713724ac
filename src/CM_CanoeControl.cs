/*
 * Two enums with the same layout: four sets numbered 0 to 3, and SET_IS_MAX (4) as the set count.
 */
using UnityEngine; 

public enum SET_DEFINE
{
	SET_IS_1				= 0,
	SET_IS_2				= 1,
	SET_IS_3				= 2,
	SET_IS_4				= 3,
	SET_IS_MAX				,
}

public enum ARC_SET_DEFINE
{
	SET_IS_1				= 0,
	SET_IS_2				= 1,
	SET_IS_3				= 2,
	SET_IS_4				= 3,
	SET_IS_MAX				,
}
