/*
 * Character manager for swimming. It keeps a single shared instance, builds each swimmer's asset,
 * pawn, control and animation set, lays out restart lanes, and starts the closing camera path once
 * the user has finished.
 */
using UnityEngine;

//****************************
//	獗筀狐귩מ뽞궻뵪몴궛궴귩긏긚긵긇긆애롸귟긲긃긨궻뵪몴궛궴궸
//****************************
public class SwimCharMgmt : CharManager
{
	//********************************
	//긤긓긡긞긤긐
	//긨양귻긹긤긃긨긗귻긣긚긞긤
	//긨양귻긹긤긃긨긗귻긣긗긞긤
	protected SwimCharMgmt()
	{
		
	}
	
	//********************************
	//긼?긩귺됶
	public static SwimCharMgmt GetInstance()
	{
		// The instance is created on first use and stored in the base field. The cast requires
		// that no other CharManager type has been stored there first.
		if(_charMgmtInstance == null)
		{
			_charMgmtInstance = new SwimCharMgmt();
		}
		return (SwimCharMgmt)_charMgmtInstance;
	}
	
	//********************************
	//띡버긮긤긞?
	public override bool Initialize()
	{
		//벍궻긪?긿먧듬
		if(base.Initialize() == false)
		{
			return false;
		}
		// Both flags are set only after the base initialize succeeds.
		EnableControlAddLog = true;
		EnableControlAddTrigger = true;
		return true;
	}
	
	//********************************
	//타벍궻긪?긬긤긝긘긠뼕
	//긪?긿긡긞긤긏以洢됶듞궻듶궼뷌듞경
	protected override void AllocateCharComponent(
		bool isUserPlayer,
		ref GameObject playerBody,
		out CharAsset charAsset,
		out TempAnimData animData)
	{
		//긪?긬긤긝긘긠뼕僞궛궶궗귡긯궻긲긃긨궳듞궠
		charAsset = playerBody.AddComponent<SwimCharAsset>();
		// Every swimmer shares the single TempSwimAnimData instance.
		animData = TempSwimAnimData.GetInstance();
		
		CharPawn pawn = new SwimCharPawn();
		CharAnimationSet animSet = new CharAnimationSet();
		CharControl control = null;
		//獗믦궳띡버궸귛궠듬룔
		if(isUserPlayer)
		{
			// Only the user gets SwimCharControl with tap handling. Other swimmers get a plain
			// CharControl.
			control = new SwimCharControl();
		}
		else
		{
			control = new CharControl();
		}
		
		// The asset receives the pawn, control and animation set together.
		charAsset.LinkComponent(pawn, control, animSet);
	}
	
	//********************************
	//벍궻띡버믦궫된룳궻긬긫?긎듖
	public void SetRestartPos(ref Vector3 beginPos)
	{
		int charCount = _charAssetList.Count;
		Vector3[] positionArray = new Vector3[charCount];
		for(int i = 0; i < charCount; i++)
		{
			// Lanes are 2 apart starting at x-4, so 5 swimmers sit at -4, -2, 0, 2 and 4 from the
			// start x. Each is 0.9 back on z, which the 0.9 forward step in the start methods
			// cancels.
			float posX = beginPos.x + (i*2-4);
			float posY = beginPos.y + 0.0f;
			float posZ = beginPos.z - 0.9f;
			positionArray[i] = new Vector3(posX, posY, posZ);
		}
		
		// SetRestart receives positions indexed in the same order as _charAssetList.
		SetRestart(ref positionArray);
	}
	
	//********************************
	//닕궻獗믦궫듬듻궫듖갶듺럑궼긝긣?뽴궕
	public override void PlayerUserActivePersonRecord()
	{
		// After the base work, camera path 9 plays only once the user's swimmer has reached
		// EndState.
		base.PlayerUserActivePersonRecord();

		//됷
		if(_playerUserAsset.CharAssetState == ECharAssetState.EndState)
		{
			//눇빮궼묰덙(랷듖궻긚긐긌.30궜돇궵궰긮긤긞?갶됨궮62m)
			SwimCameraMgmt.GetInstance().PlayPath(9);
		}
	}//PlayerUserActivePersonRecord
}
