/*
 * Constants and enums shared across the program: bit-flag codes for social networks, string keys
 * for purchase requests, and small enums for screen orientation, stick tilt and data file types.
 */
using UnityEngine;
using System;

static class SNS_TYPE
{
	/// <summary>
	/// Each value is a distinct power of two, so several networks fit in one int with bitwise OR;
	/// SNS_FACEBOOK | SNS_WEIBO gives 5.
	/// </summary>
	public const int	SNS_FACEBOOK =				1;
	public const int	SNS_TWITTER =				2;
	public const int	SNS_WEIBO =			        4;
	public const int	SNS_KAIXIN =				8;
}

static class ProductType
{
	public const string	APP =				"APP";
	public const string	VCASH =				"VCASH";
}

static class PurchaseExtraInfoConsts
{
	public const string	REQUIRED_INVOLVE_PP_SERVER =				"involve_server";
	public const string	MOP_APP_ID =				"mopAppId";
	public const string	TSTORE_APPLICATION_ID =				"app_id";
	public const string	GOOGLEPLAY_OBSERVER =				"observer";
	public const string	GOOGLEPLAY_PAYLOAD =				"payload";
	/// <summary>
	/// Several store keys share the same strings, so one dictionary keyed by them cannot hold two
	/// stores' entries.
	/// </summary>
	public const string	OLLEH_APPLICATION_ID =				"app_id";
	public const string	OLLEH_OBSERVER =				"observer";
	public const string	OZ_APPLICTION_ID =				"app_id";
	public const string	OZ_OBSERVER =				"observer";
	public const string	OZ_SERVER_TYPE =				"server_type";
}

public enum ScreenOrientation
{
    UNDEFINED      = 0,
    PORTRAIT       = 1,
    LANDSCAPE
}

public enum StickState{
	STICK_LEFT_4	= -4,
	STICK_LEFT_3	= -3,
	STICK_LEFT_2	= -2,
	STICK_LEFT_1	= -1,
	STICK_CENTER	=  0,
	STICK_RIGHT_1	=  1,
	STICK_RIGHT_2	=  2,
	STICK_RIGHT_3	=  3,
	STICK_RIGHT_4	=  4,
	/// <summary>
	/// Values run from -4 to 4, so STICK_MAX is 5, not the count of states, which is 9.
	/// </summary>
	STICK_MAX
}

namespace CommonVariables
{
	/// <summary>
	/// File Type Enumeration.
	/// </summary>
	public enum ENUM_FILETYPE
	{
		EFT_NONE = -1,

		EFT_TROPHY = 0,
		EFT_MISSION,
		EFT_NGWORD,

		EFT_SHOP_VCASH,
		EFT_SHOP_STAMINA,
		EFT_SHOP_CHARACTER,
		EFT_SHOP_CONSUME,
		EFT_SHOP_STAT,
		EFT_SHOP_GAMEOPEN,
		EFT_SHOP_WEAR,
	
		/// <summary>
		/// EFT_MAX is 10, the number of file types, while EFT_NONE is -1 and lies outside that
		/// range.
		/// </summary>
		EFT_MAX
	}
}
