/*
 * Builds the player's pole-jump animation table: one TempAnimGroupData per EAnimGroupType, each
 * holding resource paths with a WrapMode, added to AnimGroupList in construction order. Groups use
 * the Order or Random play mode, and Random groups pass two extra float values, all read by the
 * TempAnimGroupData types. A lazily created static instance holds the table; ReleaseInstance,
 * called from PjumpSceneStageMgmt.Release, drops it so the next GetInstance builds a new one.
 */
using System.Collections.Generic;
using UnityEngine;

public class TempPjumpAnimData : TempAnimData
{
	protected TempPjumpAnimData()
	{
		// A fresh list is created for each instance, so a rebuilt table never keeps groups from
		// the previous one.
		AnimGroupList = new List<TempAnimGroupData>();

		// Idle 루프로 무한대기상태. 다음 상태로 변할 때 까지 루프
		// 현재 멈춰있는 상태로 보여짐 : Debug용
		TempAnimGroupData idleAnimInfo = new TempAnimGroupData(EAnimGroupType.Idle, EAnimClipPlayMode.Order);
		// The optional third argument is passed true only on some clips: the idle and ready clips
		// and the first clip of the push-success and miss groups.
		idleAnimInfo.AddAnimClipData("animation/Polejump/chr_pol_idle_01", WrapMode.ClampForever, true);
		idleAnimInfo.AddAnimClipData("animation/Polejump/chr_pol_idle_02", WrapMode.ClampForever, true);
		idleAnimInfo.AddAnimClipData("animation/Polejump/chr_pol_idle_03", WrapMode.ClampForever, true);
		AnimGroupList.Add(idleAnimInfo);
		
		// Ready
		TempAnimGroupData readyAnimInfo = new TempAnimGroupData(EAnimGroupType.Ready, EAnimClipPlayMode.Order);
		readyAnimInfo.AddAnimClipData("animation/Polejump/chr_pol_ready", WrapMode.Once, true);
		AnimGroupList.Add(readyAnimInfo);

		// 달리기 - 대기
		TempAnimGroupData runIdleAnimInfo = new TempAnimGroupData(EAnimGroupType.PolejumpRunIdle, EAnimClipPlayMode.Order);
		runIdleAnimInfo.AddAnimClipData("animation/Polejump/chr_pol_01", WrapMode.Loop);
		AnimGroupList.Add(runIdleAnimInfo);

		// 달리기 - 시작
		TempAnimGroupData runAnimInfo = new TempAnimGroupData(EAnimGroupType.PolejumpRun, EAnimClipPlayMode.Order);
		runAnimInfo.AddAnimClipData("animation/Polejump/chr_pol_02", WrapMode.Loop);
		runAnimInfo.AddAnimClipData("animation/Polejump/chr_pol_03", WrapMode.Loop);
		runAnimInfo.AddAnimClipData("animation/Polejump/chr_pol_04", WrapMode.Loop);
		AnimGroupList.Add(runAnimInfo);
		
		// 쏘기 적중
		TempAnimGroupData pushSucceedAnimInfo = new TempAnimGroupData(EAnimGroupType.PolejumpPushSucceed, EAnimClipPlayMode.Order);
		pushSucceedAnimInfo.AddAnimClipData("animation/Polejump/chr_pol_05", WrapMode.ClampForever);
		// Push success runs two clips: a ClampForever clip and then a Once clip, the only flagged
		// one in this group.
		pushSucceedAnimInfo.AddAnimClipData("animation/Polejump/chr_pol_08", WrapMode.Once, true);
		AnimGroupList.Add(pushSucceedAnimInfo);

		// 쏘기 실패 빠름
		TempAnimGroupData pushMissFastAnimInfo = new TempAnimGroupData(EAnimGroupType.PolejumpPushFastMiss, EAnimClipPlayMode.Order);
		pushMissFastAnimInfo.AddAnimClipData("animation/Polejump/chr_pol_er_01", WrapMode.Once, true);
		AnimGroupList.Add(pushMissFastAnimInfo);
		
		// 쏘기 실패 느림
		TempAnimGroupData pushMissLateAnimInfo = new TempAnimGroupData(EAnimGroupType.PolejumpPushLateMiss, EAnimClipPlayMode.Order);
		pushMissLateAnimInfo.AddAnimClipData("animation/Polejump/chr_pol_er_05", WrapMode.Once, true);
		AnimGroupList.Add(pushMissLateAnimInfo);

		// 쏘기 실패 대기모션
		TempAnimGroupData pushMissIdleAnimInfo = new TempAnimGroupData(EAnimGroupType.PolejumpPushMissIdle, EAnimClipPlayMode.Random, 0.1f, 0.3f);
		// A Random group with a single clip, so every pick returns chr_pol_er_04.
		pushMissIdleAnimInfo.AddAnimClipData("animation/Polejump/chr_pol_er_04", WrapMode.Once);
		AnimGroupList.Add(pushMissIdleAnimInfo);
		
		// 릴리즈 실수 빠름 - 1)
		TempAnimGroupData releaseFastMiss1AnimInfo = new TempAnimGroupData(EAnimGroupType.PolejumpReleaseFastMiss1, EAnimClipPlayMode.Order);
		releaseFastMiss1AnimInfo.AddAnimClipData("animation/Polejump/chr_pol_er_08", WrapMode.Once, true);
		// Each release-miss group pairs a flagged Once clip with a looping clip; the pole table
		// keeps only the first of the two.
		releaseFastMiss1AnimInfo.AddAnimClipData("animation/Polejump/chr_pol_er_09", WrapMode.Loop);
		AnimGroupList.Add(releaseFastMiss1AnimInfo);

		// 릴리즈 실수 빠름 - 2)
		TempAnimGroupData releaseFastMiss2AnimInfo = new TempAnimGroupData(EAnimGroupType.PolejumpReleaseFastMiss2, EAnimClipPlayMode.Order);
		releaseFastMiss2AnimInfo.AddAnimClipData("animation/Polejump/chr_pol_er_02", WrapMode.Once, true);
		releaseFastMiss2AnimInfo.AddAnimClipData("animation/Polejump/chr_pol_er_06", WrapMode.Loop);
		AnimGroupList.Add(releaseFastMiss2AnimInfo);
		
		// 릴리즈 실수 느림
		TempAnimGroupData releaseLateAnimInfo = new TempAnimGroupData(EAnimGroupType.PolejumpReleaseLateMiss, EAnimClipPlayMode.Order);
		releaseLateAnimInfo.AddAnimClipData("animation/Polejump/chr_pol_er_03", WrapMode.Once, true);
		releaseLateAnimInfo.AddAnimClipData("animation/Polejump/chr_pol_er_07", WrapMode.Loop);
		AnimGroupList.Add(releaseLateAnimInfo);

		// 진 후 대기모션(한정적)
		TempAnimGroupData loseAnimInfo = new TempAnimGroupData(EAnimGroupType.PolejumpLose, EAnimClipPlayMode.Random, 0.1f, 0.4f);
		// The lose group mixes pole-jump clips with generic clips under animation/motion.
		loseAnimInfo.AddAnimClipData("animation/Polejump/chr_pol_lose", WrapMode.ClampForever);
		loseAnimInfo.AddAnimClipData("animation/motion/chr_basic_lose", WrapMode.ClampForever); 	// 실격모션 설정표에 없어서 임시 처리
		loseAnimInfo.AddAnimClipData("animation/motion/chr_ath_cer_04", WrapMode.ClampForever);
		loseAnimInfo.AddAnimClipData("animation/motion/chr_ath_cer_05", WrapMode.ClampForever);
		AnimGroupList.Add(loseAnimInfo);

		// 메달 수령 - 1위
		TempAnimGroupData awardFirstAnimInfo = new TempAnimGroupData(EAnimGroupType.AwardFirst, EAnimClipPlayMode.Random, 0.2f, 0.4f);
		// First place and the 2nd/3rd place group each pick from four ClampForever clips.
		awardFirstAnimInfo.AddAnimClipData("animation/motion/chr_menu_head", WrapMode.ClampForever);
		awardFirstAnimInfo.AddAnimClipData("animation/motion/chr_basic_win", WrapMode.ClampForever);
		awardFirstAnimInfo.AddAnimClipData("animation/motion/chr_ath_cer_01", WrapMode.ClampForever);
		awardFirstAnimInfo.AddAnimClipData("animation/motion/chr_ath_cer_02", WrapMode.ClampForever);
		AnimGroupList.Add(awardFirstAnimInfo);

		// 메달 수령 - 2,3위
		TempAnimGroupData awardOtherAnimInfo = new TempAnimGroupData(EAnimGroupType.AwardOther, EAnimClipPlayMode.Random, 0.2f, 0.4f);
		awardOtherAnimInfo.AddAnimClipData("animation/motion/chr_menu_bottom", WrapMode.ClampForever);
		awardOtherAnimInfo.AddAnimClipData("animation/motion/chr_stay_02", WrapMode.ClampForever);
		awardOtherAnimInfo.AddAnimClipData("animation/motion/chr_ath_cer_03", WrapMode.ClampForever);
		awardOtherAnimInfo.AddAnimClipData("animation/Polejump/chr_pol_win", WrapMode.ClampForever);
		AnimGroupList.Add(awardOtherAnimInfo);
	}

	#region - Singleton -
	/// <summary>
	/// A separate static field from TempPoleAnimData's field of the same name, since each class
	/// declares its own.
	/// </summary>
	protected static TempPjumpAnimData _tempAnimDataInstance = null;
	
	public static TempPjumpAnimData GetInstance()
	{
		if (_tempAnimDataInstance == null)
		{
			_tempAnimDataInstance = new TempPjumpAnimData();
		}
		
		return _tempAnimDataInstance;
	}
	
	public static void ReleaseInstance()
	{
		// Code still holding the old instance keeps using it; only later GetInstance calls build a
		// new table.
		_tempAnimDataInstance = null;	
	}
	#endregion - Singleton -
}
