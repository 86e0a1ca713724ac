/*
 * Routes game-state requests to whichever of three mini-game main scripts is active, chosen by
 * BaseGame.gameIndex. Start finds that game's starter object by name and caches its main
 * component, leaving the other two fields null. Change_state maps shared GAME_STATE values onto
 * GGameState calls on the cached script's manager. After a game ends, it picks one of three
 * outcomes: a delayed reward star display, a mission popup, or a delayed total result. Start must
 * have run before Change_state or SetGGameState, since both dereference the cached field.
 */
using UnityEngine;
using System.Collections;

// Main games main scripts
public class Starter : MonoBehaviour
{
	
	/// <summary>
	/// Set only when ARC is the current game; it stays null otherwise.
	/// </summary>
	private ArcMain _arcMain;
	
	private DtrapMain _dtrapMain;
	
	private KayakMain _kayakMain;
	
	/////////////////////////////////////////
	// Initial function
	/////////////////////////////////////////
	void Start ()
	{
		// Get the main script of the current game
		switch( BaseGame.gameIndex )
		{
		// An index matching none of these cases leaves all three fields null.
		case GameIndex.DTRAP :
			GameObject gameObj = GameObject.Find( "DtrapStarter" );
			_dtrapMain = gameObj.GetComponent<DtrapMain>();
			break;
		case GameIndex.ARC :
			GameObject gameObj_ = GameObject.Find( "ArcStarter" );
			_arcMain = gameObj_.GetComponent<ArcMain>();
			break;
		case GameIndex.KAYAK :
			GameObject gameObj__ = GameObject.Find( "KayakStarter" );
			_kayakMain = gameObj__.GetComponent<KayakMain>();
			break;
		}
	}
	
	/////////////////////////////////////////
	// Each frame
	/////////////////////////////////////////
	void Update ()
	{

	}
	
	/////////////////////////////////////////
	// Change state
	/////////////////////////////////////////
	public void Change_state( GAME_STATE public_state_ )
	{
		switch( public_state_ )
		{
		// Award settings
		case GAME_STATE.AWARDS_INIT :
			if ( BaseGame.gameIndex == GameIndex.DTRAP ) _dtrapMain.getManager().setState( GGameState.AWARDS_INIT );
			else if ( BaseGame.gameIndex == GameIndex.ARC ) _arcMain.getManager().setState( GGameState.AWARDS_INIT );
			else if ( BaseGame.gameIndex == GameIndex.KAYAK ) _kayakMain.getManager().setState( GGameState.AWARDS_INIT );
			break;
		// Ability settings
		case GAME_STATE.ABILITY_INIT :
			if ( BaseGame.gameIndex == GameIndex.DTRAP ) _dtrapMain.getManager().setState( GGameState.ABILITY_INIT );
			else if ( BaseGame.gameIndex == GameIndex.ARC ) _arcMain.getManager().setState( GGameState.ABILITY_INIT );
			else if ( BaseGame.gameIndex == GameIndex.KAYAK ) _kayakMain.getManager().setState( GGameState.ABILITY_INIT );
			break;
		// For game restarting
		case GAME_STATE.RETRYWAIT :
			// The shared retry-wait state becomes a RESTART on the game's own manager.
			if ( BaseGame.gameIndex == GameIndex.DTRAP ) _dtrapMain.getManager().setState( GGameState.RESTART );
			else if ( BaseGame.gameIndex == GameIndex.ARC ) _arcMain.getManager().setState( GGameState.RESTART );
			else if ( BaseGame.gameIndex == GameIndex.KAYAK ) _kayakMain.getManager().setState( GGameState.RESTART );
			break;
		// After game end
		case GAME_STATE.PROCESS_CHECK :
			// A pending reward wins over mission handling. Only when neither applies does the game
			// move to TOTAL_RESULT, after a 2 second delay. The reward branch waits 1 second.
			if( Util.Check_GameReward( BaseGame.isSetReward ) ) delayStateChange( GAME_STATE.NEW_RECORD, 1.0f );
			else if( BaseQuest.instance().Check_ExistenceMission() ){
				// The quest outcome selects the success or the failure method on the rewards popup
				// object.
				if( TelrevioManager.IsQuest() ) ObjectTools.Use_GameObj_Method( "UI_RewardsPopup_Prefab", "Set_MissionSuccessReward" );
				else ObjectTools.Use_GameObj_Method( "UI_RewardsPopup_Prefab", "Set_MissionFailReward" );
			}
			else
			{
				if ( BaseGame.gameIndex == GameIndex.DTRAP ) _dtrapMain.delayStateChange( GGameState.TOTAL_RESULT, 2f );
				else if ( BaseGame.gameIndex == GameIndex.ARC ) _arcMain.delayStateChange( GGameState.TOTAL_RESULT, 2f );
				else if ( BaseGame.gameIndex == GameIndex.KAYAK ) _kayakMain.delayStateChange( GGameState.TOTAL_RESULT, 2f );
			}
			break;
		}
	}
	
	public void delayStateChange( GAME_STATE state, float delay )
	{
		// The coroutine runs on this component, so deactivating or destroying its GameObject drops
		// a pending change.
		StartCoroutine( delayState( state, delay ) );
	}
	
	private IEnumerator delayState( GAME_STATE state, float delay )
	{
		yield return new WaitForSeconds( delay );
		
		// Only NEW_RECORD acts after the wait; any other state just ends the coroutine.
		if( state == GAME_STATE.NEW_RECORD ) 
		{
			// New stars are set display
			ObjectTools.Use_GameObj_Method( "UI_RewardsPopup_Prefab", "Set_RewardStarType" );
		}
	}
	
	public void SetGGameState( GGameState state_ )
	{
		// Forwards only for KAYAK; the call is ignored for the other games.
		if( BaseGame.gameIndex == GameIndex.KAYAK ) _kayakMain.getManager().setState( state_ );
	}
}
