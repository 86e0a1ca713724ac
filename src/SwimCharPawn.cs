/*
 * Pawn for swimmers: it installs the swim mesh effects and hides the shoe and shadow renderers,
 * which are not wanted in water.
 */
using UnityEngine;

//****************************
//벍궻듞뵫귊궼
//****************************
public class SwimCharPawn : CharPawn
{
	//********************************
	//긤긓긡긞긤긐
	//긨양귻긹긤긃긨긗귻긣긚긞긤
	//긨양귻긹긤긃긨긗귻긣긗긞긤
	public SwimCharPawn()
	{
		
	}
	
	//********************************
	//릶궥
	//
	//	owner		: 긂?귺궻긪?긿
	//	charControl	: 獗筀궻췍귤궻긪?긿
	//	→ 긎?긳?긏귽긣욱궸붞볝궠멧뼦릶궥渦댟
	public override void Initialize(
		CharAsset owner, 
		CharControl charControl)
	{
		// The base initialize runs first, since the lines below use _shoseObj and _shadowObj.
		base.Initialize(owner, charControl);

		//긨듫긵긾긐긘?긌
		_meshEffect = new SwimMeshEffect(owner);
		// Install must follow construction, because it builds the effect objects from the load
		// table that the constructor fills.
		_meshEffect.Install();

		//멧뼦궼둺됷
		//
		_shoseObj.renderer.enabled = false;
		// Both renderers stay off for the whole race.
		_shadowObj.renderer.enabled = false;
	}
	
	//********************************
	//
	public override void Release()
	{
		
	}
	
	//********************************
	//듬됶꼶궸궼bonser궳믦궫맯랄윌궸궼깶긣긚긞긤붞듰궢
	//	beginorEnd	: bool
	public override void SetAwardVisible(bool isBegin)
	{
		if(isBegin)
		{
			// At the award scene the body is shown again and every mesh effect is hidden.
			_charBody.gameObject.SetActiveRecursively(true);
			_meshEffect.SetMeshEffectHide();
		}
	}
}
