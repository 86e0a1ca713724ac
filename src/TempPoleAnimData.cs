/*
 * Builds the pole bar's animation table in the same way as the player table, with obj_polbar clips
 * under the same group types. It covers Idle through the release-miss groups only, with no
 * push-miss-idle, lose or award groups, and no clip passes the third argument. Its lazily created
 * static instance is cleared by ReleaseInstance, which PjumpSceneStageMgmt.Release calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class TempPoleAnimData : TempAnimData
{
	protected TempPoleAnimData()
	{
		AnimGroupList = new List<TempAnimGroupData>();

		// Idle 루프로 무한대기상태. 다음 상태로 변할 때 까지 루프
		// 현재 멈춰있는 상태로 보여짐 : Debug용
		TempAnimGroupData idleAnimInfo = new TempAnimGroupData(EAnimGroupType.Idle, EAnimClipPlayMode.Order);
		idleAnimInfo.AddAnimClipData("animation/Polejump/obj_polbar_idle_01", WrapMode.ClampForever);
		idleAnimInfo.AddAnimClipData("animation/Polejump/obj_polbar_idle_02", WrapMode.ClampForever);
		idleAnimInfo.AddAnimClipData("animation/Polejump/obj_polbar_idle_03", WrapMode.ClampForever);
		AnimGroupList.Add(idleAnimInfo);
		
		// Ready
		TempAnimGroupData readyAnimInfo = new TempAnimGroupData(EAnimGroupType.Ready, EAnimClipPlayMode.Order);
		readyAnimInfo.AddAnimClipData("animation/Polejump/obj_polbar_ready", WrapMode.Once);
		AnimGroupList.Add(readyAnimInfo);

		// 달리기 - 대기
		TempAnimGroupData runIdleAnimInfo = new TempAnimGroupData(EAnimGroupType.PolejumpRunIdle, EAnimClipPlayMode.Order);
		runIdleAnimInfo.AddAnimClipData("animation/Polejump/obj_polbar_01", WrapMode.Loop);
		AnimGroupList.Add(runIdleAnimInfo);

		// 달리기 - 시작
		TempAnimGroupData runAnimInfo = new TempAnimGroupData(EAnimGroupType.PolejumpRun, EAnimClipPlayMode.Order);
		runAnimInfo.AddAnimClipData("animation/Polejump/obj_polbar_02", WrapMode.Loop);
		runAnimInfo.AddAnimClipData("animation/Polejump/obj_polbar_03", WrapMode.Loop);
		runAnimInfo.AddAnimClipData("animation/Polejump/obj_polbar_04", WrapMode.Loop);
		AnimGroupList.Add(runAnimInfo);
		
		// 쏘기 적중
		TempAnimGroupData pushSucceedAnimInfo = new TempAnimGroupData(EAnimGroupType.PolejumpPushSucceed, EAnimClipPlayMode.Order);
		// One Once clip here, where the player's push-success group has two clips.
		pushSucceedAnimInfo.AddAnimClipData("animation/Polejump/obj_polbar_05", WrapMode.Once);
		AnimGroupList.Add(pushSucceedAnimInfo);

		// 쏘기 실패 빠름
		TempAnimGroupData pushMissFastAnimInfo = new TempAnimGroupData(EAnimGroupType.PolejumpPushFastMiss, EAnimClipPlayMode.Order);
		pushMissFastAnimInfo.AddAnimClipData("animation/Polejump/obj_polbar_er_01", WrapMode.Once);
		AnimGroupList.Add(pushMissFastAnimInfo);
		
		// 쏘기 실패 느림
		TempAnimGroupData pushMissLateAnimInfo = new TempAnimGroupData(EAnimGroupType.PolejumpPushLateMiss, EAnimClipPlayMode.Order);
		pushMissLateAnimInfo.AddAnimClipData("animation/Polejump/obj_polbar_er_05", WrapMode.Once);
		AnimGroupList.Add(pushMissLateAnimInfo);
		
		// 릴리즈 실수 빠름 - 1)
		TempAnimGroupData releaseFastMiss1AnimInfo = new TempAnimGroupData(EAnimGroupType.PolejumpReleaseFastMiss1, EAnimClipPlayMode.Order);
		// Each release-miss group holds only its Once clip, without the looping clip that follows
		// in the player table.
		releaseFastMiss1AnimInfo.AddAnimClipData("animation/Polejump/obj_polbar_er_08", WrapMode.Once);
		AnimGroupList.Add(releaseFastMiss1AnimInfo);

		// 릴리즈 실수 빠름 - 2)
		TempAnimGroupData releaseFastMiss2AnimInfo = new TempAnimGroupData(EAnimGroupType.PolejumpReleaseFastMiss2, EAnimClipPlayMode.Order);
		releaseFastMiss2AnimInfo.AddAnimClipData("animation/Polejump/obj_polbar_er_02", WrapMode.Once);
		AnimGroupList.Add(releaseFastMiss2AnimInfo);
		
		// 릴리즈 실수 느림
		TempAnimGroupData releaseLateAnimInfo = new TempAnimGroupData(EAnimGroupType.PolejumpReleaseLateMiss, EAnimClipPlayMode.Order);
		releaseLateAnimInfo.AddAnimClipData("animation/Polejump/obj_polbar_er_03", WrapMode.Once);
		AnimGroupList.Add(releaseLateAnimInfo);
	}

	#region - Singleton -
	/// <summary>
	/// Each class declares its own static instance field, so this one is separate from
	/// TempPjumpAnimData's.
	/// </summary>
	protected static TempPoleAnimData _tempAnimDataInstance = null;
	
	public static TempPoleAnimData GetInstance()
	{
		if (_tempAnimDataInstance == null)
		{
			_tempAnimDataInstance = new TempPoleAnimData();
		}
		
		return _tempAnimDataInstance;
	}
	
	public static void ReleaseInstance()
	{
		// Code still holding the old instance keeps it; the next GetInstance builds a new table.
		_tempAnimDataInstance = null;	
	}
	#endregion - Singleton -
}
