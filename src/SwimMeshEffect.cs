/*
 * Mesh-effect table for a swimmer. The constructor lists seven effect loads, one per effect type.
 * Install builds an effect object for each type except the stroke not used in the current sport
 * mode. The overrides define which types are valid, which attach to the swimmer and which update
 * in step with it.
 */
using System;
using UnityEngine;

//****************************
//긨듫긵긾긐긘?긌 - 獗筀狐귩생멙궻
//****************************
public class SwimMeshEffect : MeshEffect
{
	//========================================
	//	긆?긡긢
	//========================================
	
	//********************************
	//긯?긪렻멙엇궴궸뺺먟묈뭷둿띌엇
	public SwimMeshEffect(
		CharAsset ownerCharAsset)
	{
		//긨듫긵긾긐긘?긌궻묈뭷긚긣?궸멺궴귡긚긘긏긣?긙긚듬룉
	
		//긪?긿긝긿긚긞긤듬룉궸magicArray
		MainSwim mainSwimClass = CommonMisc.GetComponent<MainSwim>("SwimMain");
		
		//긽긙긹긤긞궞궞궛궦귡??
		_effectInfoArray = new EffectLoadInfo[7]
		{
			//긡긪귺긤긐긘?긌
			new EffectLoadInfo(ownerCharAsset,
								mainSwimClass.WinMeshEffect,
								new Vector3(0.6f, -0.7f, -0.7f),//긤긿귻긞긤긿궼궢궫궋궢궫궼뷌듞뱋
								false, 
								-1, 
								"Effect/water_rd03/w_rd03",
								0, 
								0),

			//긣긣긬?긛
			new EffectLoadInfo(ownerCharAsset,
								mainSwimClass.LazyMeshEffect,
								new Vector3(0.0f, -0.7f, 0.0f),//긤긿귻긞긤긿궼궢궫궋궢궫궼뷌듞뱋
								true, 
								-1, 
								"Effect/water_error/water_er",
								0, 
								0),
			//듰밙 - 긌?긿궸듰밙궵궲뷄궥궫귕깛궫
			new EffectLoadInfo(ownerCharAsset,
								mainSwimClass.EnterMeshEffect,
								new Vector3(0.0f, 0.0f, 0.0f),
								false, 
								-1, 
								"Effect/water_rd03/w_rd03",
								0, 
								0),
			new EffectLoadInfo(ownerCharAsset,
								mainSwimClass.TurnMeshEffect,
								new Vector3(0.0f, -0.7f, 0.0f),
								false, 
								-1, 
								"Effect/water_turn/w_turn",
								0, 
								0),
			//
			new EffectLoadInfo(ownerCharAsset,
								mainSwimClass.GoalMeshEffect,
								new Vector3(0.0f, -0.7f, 0.0f),
								false, 
								-1, 
								"Effect/water_rd03/w_rd03",
								0, 
								0),

			//긚긘긏긣?긙
			//긿긶
			new EffectLoadInfo(ownerCharAsset,
								mainSwimClass.FreestyleMeshEffect,
								new Vector3(0.0f, -0.7f, 0.0f),
								true, 
								-1, 
								"Effect/water_fre/water_fre",
								0, 
								0),
			//긐?긘긏긣
			new EffectLoadInfo(ownerCharAsset,
								mainSwimClass.ButterflyMeshEffect,
								new Vector3(0.0f, -0.7f, 0.0f),
								true, 
								-1, 
								"Effect/water_but/water_but",
								0, 
								0)
		};
		
		// There are seven slots, one per type. The stroke skipped by Install leaves its slot null.
		_effectArray = new MeshEffectObj[7];//	end버긍긣맖듕궼 _effectTypeNum궻뛄똽궸렪궥귡

		return;
	}

	//********************************
	//긆?긞귺긚긞긤긐
	~SwimMeshEffect()
	{

	}
	
	//====================================================================================================
	//	긤긿귽긞긤긿릶궥
	//====================================================================================================
	
	//********************************
	//릶궥
	public override void Install()
	{
		//긚긘긏긣?긙듬룉궻듞
		EGameSportMode gameSportMode = JoinGameInfoMgmt.GetInstance().GameSportMode;
		
		//긨듫긵긾긐긘?긌릶궥
		for(int i = 0; i < (int)ESMEffectType.end; i++)
		{
			//긚긘긏긣?긙듬룉궻듞궼밄둿궥귡
			if(gameSportMode == EGameSportMode.SwimFreestyle &&
				i == (int)ESMEffectType.Butterfly)
			{
				// In freestyle the butterfly effect is not built.
				continue;
			}
			else if(gameSportMode == EGameSportMode.SwimButterfly &&
				i == (int)ESMEffectType.Freestyle)
			{
				// In butterfly the freestyle effect is not built.
				continue;
			}
			
			//긤긿귻긞긤긿긞긵긤긐귩둹듽궢
			EffectLoadInfo effectInfo = _effectInfoArray[i];
			
			//긞긵긤긐듬룉갶궼귟궶궋듞뽖긝긣?궸듖궛궴궸
			if(effectInfo.LinkTexInfo >= 0)
			{
				// A non-negative LinkTexInfo names another entry whose texture data is copied in.
				// Every entry here passes -1.
				EffectLoadInfo linkInfo = _effectInfoArray[effectInfo.LinkTexInfo];
				effectInfo.CopyLinkTexInfo(ref linkInfo);
			}
			
			//긨듫긵긾긐긘?긌릶궥
			_effectArray[i] = new MeshEffectObj(effectInfo, IsAttachEffect(i));
		}
	}
	
	//====================================================================================================
	//	긨듫긵긾긐긘?긌렮됶궻댉궷
	//====================================================================================================
	
	//********************************
	//듬룉궼귟궶궋긨듫긵긾귽긣궼첒궲궫귬궳
	protected override bool IsValidEffectType(int effectType)
	{
		//Lim듿돸듞궴궑궸쾯듞
		if(effectType <= -1 ||
			effectType >= (int)ESMEffectType.end)
		{
			// Any type below 0 or at or above ESMEffectType.end is rejected.
			return false;
		}
		
		return true;
	}
	
	//********************************
	//긨듫긵긾궕묈뭷긚긣?궸멺궻궳궼궫궋듞뽖true
	protected override bool IsAttachEffect(int effectType)
	{
		//NOTE	: +궼묈뭷긚긣?궸멺궻뜆듞 -궼괧묈뭷긚긣?궸멺궻뜆듞
		if(effectType == (int)ESMEffectType.Lazy ||
			effectType == (int)ESMEffectType.Freestyle ||
			effectType == (int)ESMEffectType.Butterfly )
		{
			// Lazy and the two strokes are the only types that attach to the swimmer.
			return true;
		}
		
		return false;
	}
	
	//********************************
	//긣긣긬?긛긤긗긞긤궼긟긞긤긞貯갶궼묈뭷긚긣?궸깛궫긤?긤뿚낮궥귡듞뽖true
	protected override bool IsSynchroUpdateEffect(int effectType)
	{
		if(effectType == (int)ESMEffectType.Freestyle ||
			effectType == (int)ESMEffectType.Butterfly)
		{
			// Only the two stroke effects update in step with the swimmer.
			return true;
		}
		return false;
	}
}
