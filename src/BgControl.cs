/*
 * Runs the archery background. It creates the wind-gauge and flag helpers, ticks them each
 * FixedUpdate, and fills the two 3D scoreboards, the speed readout and the score text. Start must
 * run before the other methods, because it builds the helpers and FindObject caches the SpriteText
 * components that Init, Update3DScoreBoard and setScore write to. ResetWind rolls the shared
 * ArcGame._arc_wind, forwards it to both helpers and picks one of four wind sounds. The left board
 * shows the local player and the right board shows the leader in BaseGame.ranking.
 */
using UnityEngine;

public class BgControl : MonoBehaviour
{
	public GameObject obj_3DTest;
	
	public GameObject bg_wind_prefab_left;
	public GameObject bg_wind_prefab_right;
	public GameObject bg_arc_flag;
	private BgWindPrefab _bgWindPrefab;
	private BgArcFlagPrefab _bgArcFlagPrefab;
	
	/// <summary>
	/// Slot indices into each digital board array; DB_MAX gives the array length of four.
	/// </summary>
	private enum DBoard{
		DB_NAME	= 0,
		DB_NATIONAL = 1,
		DB_SCORE = 2,
		DB_TOTAL = 3,
		DB_MAX,
	}
	
	public SpriteText score_number;
	
	private SpriteText score_right;
	private SpriteText kmperh;
	public SpriteText[] _digitalBoard_left = null;
	public SpriteText[] _digitalBoard_right = null;
	
	public BgControl()
	{
		
	}
	
	// Use this for initialization
	void Start () {
		if ( BaseGame.sound == null ){	BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();	}
		
		
		if ( _bgWindPrefab == null ) _bgWindPrefab = new BgWindPrefab();
		// start sets the speed before the objects are attached, and FindToAxis then needs those
		// objects to find the bones.
		_bgWindPrefab.start();
		_bgWindPrefab._object_left = bg_wind_prefab_left;
		_bgWindPrefab._object_right = bg_wind_prefab_right;
		_bgWindPrefab.FindToAxis();
		
		if ( _bgArcFlagPrefab == null ) _bgArcFlagPrefab = new BgArcFlagPrefab();
		_bgArcFlagPrefab.start();
		_bgArcFlagPrefab._object = bg_arc_flag;
		_bgArcFlagPrefab.FindToAxis();
		
		FindObject();
	}//Start
	
	void FixedUpdate(){
		if ( _bgWindPrefab != null ) _bgWindPrefab.fixedUpdate();
		if ( _bgArcFlagPrefab != null ) _bgArcFlagPrefab.fixedUpdate();
		
		// The scoreboard is refreshed every physics step, but only when obj_3DTest is assigned in
		// the scene.
		if ( obj_3DTest != null ){	Update3DScoreBoard();	}
	}//FixedUpdate
	
	private void
	FindObject()
	{
		//right scoreboard
		GameObject objStarter	= ObjectTools.findChild( gameObject, "score_right" );
			score_right			= objStarter.GetComponent<SpriteText>();
		
		// The arrays are rebuilt with four slots only when the inspector left them empty; a
		// shorter non-empty array is kept as is.
		if ( _digitalBoard_left.Length == 0 ){	_digitalBoard_left = new SpriteText[(int)DBoard.DB_MAX];	}
		if ( _digitalBoard_right.Length == 0 ){	_digitalBoard_right = new SpriteText[(int)DBoard.DB_MAX];	}

		_digitalBoard_left[(int)DBoard.DB_NAME]		= GameObject.Find("Game_BackGround/3dtext/left_board/name").GetComponent<SpriteText>();
		_digitalBoard_left[(int)DBoard.DB_NATIONAL]	= GameObject.Find("Game_BackGround/3dtext/left_board/national").GetComponent<SpriteText>();
		_digitalBoard_left[(int)DBoard.DB_SCORE]	= GameObject.Find("Game_BackGround/3dtext/left_board/score").GetComponent<SpriteText>();
		_digitalBoard_left[(int)DBoard.DB_TOTAL]	= GameObject.Find("Game_BackGround/3dtext/left_board/total").GetComponent<SpriteText>();
		
		_digitalBoard_right[(int)DBoard.DB_NAME]	= GameObject.Find("Game_BackGround/3dtext/right_board/name").GetComponent<SpriteText>();
		_digitalBoard_right[(int)DBoard.DB_NATIONAL]= GameObject.Find("Game_BackGround/3dtext/right_board/national").GetComponent<SpriteText>();
		_digitalBoard_right[(int)DBoard.DB_SCORE]	= GameObject.Find("Game_BackGround/3dtext/right_board/score").GetComponent<SpriteText>();
		_digitalBoard_right[(int)DBoard.DB_TOTAL]	= GameObject.Find("Game_BackGround/3dtext/right_board/total").GetComponent<SpriteText>();
		
		kmperh = GameObject.Find("Game_BackGround/3dtext/kmperh").GetComponent<SpriteText>();
		
		Display_Util.Set_standFlag_RamdomSpeed();
	}
	
	//initiate score data
	public void Init()
	{
		_digitalBoard_left[(int)DBoard.DB_NAME].Text		= string.Empty;
		_digitalBoard_left[(int)DBoard.DB_NATIONAL].Text	= string.Empty;
		_digitalBoard_left[(int)DBoard.DB_SCORE].Text		= "0";
		_digitalBoard_left[(int)DBoard.DB_TOTAL].Text		= "0";
		
		_digitalBoard_right[(int)DBoard.DB_NAME].Text		= string.Empty;
		_digitalBoard_right[(int)DBoard.DB_NATIONAL].Text	= string.Empty;
		_digitalBoard_right[(int)DBoard.DB_SCORE].Text		= "0";
		_digitalBoard_right[(int)DBoard.DB_TOTAL].Text		= "0";
		
		score_right.Text = string.Empty;
		kmperh.Text = "0";
	}//Init
	
	//- random
	public void
	ResetWind() //byValue
	{	Debug.Log("ResetWind");
		ArcGame._arc_wind.ResetWind();
		
		Debug.Log("wind="+ArcGame._arc_wind._wind + "direction = "+ArcGame._arc_wind._direction);
		_bgArcFlagPrefab.SetWind( ArcGame._arc_wind._wind, ArcGame._arc_wind._direction );
		_bgWindPrefab.SetWind( ArcGame._arc_wind._wind, ArcGame._arc_wind._direction );
		
		// Four quarter bands of MAX_WIND pick the sound, and each test is strict. With MAX_WIND at
		// 8, wind 7 gives WIND4, wind 5 gives WIND3, wind 3 gives WIND2 and wind 2 gives WIND1.
		if( ArcGame._arc_wind._wind > ArcGame._arc_wind.MAX_WIND / 4f * 3f )
			BaseGame.sound.Play_Music( CM_SOUND.SFX_ARC_WIND4, true );
		else if( ArcGame._arc_wind._wind > ArcGame._arc_wind.MAX_WIND / 4f * 2f)
			BaseGame.sound.Play_Music( CM_SOUND.SFX_ARC_WIND3, true );
		else if( ArcGame._arc_wind._wind > ArcGame._arc_wind.MAX_WIND / 4f )
			BaseGame.sound.Play_Music( CM_SOUND.SFX_ARC_WIND2, true );
		else
			BaseGame.sound.Play_Music( CM_SOUND.SFX_ARC_WIND1, true );
	}//ResetWind
	
	public void
	setScoreData( int _score, bool _isXten )
	{
		// _isXten is ignored; only the number is shown.
		score_right.Text = string.Empty + _score;
	}
	
	public
	void Update3DScoreBoard()
	{
		if ( BaseGame.humanObj == null || BaseGame.humanObj[BaseGame.myLineNumber] == null )	return;
		
		// A game has twelve arrows: with 3 remaining, the board shows 9 shot.
		int shoot_count = 12 - ArcGame.getGameRemainedArrow();
		
		//left_scoreboard
		_digitalBoard_left[(int)DBoard.DB_NAME].Text		= BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs._playerName;
		_digitalBoard_left[(int)DBoard.DB_NATIONAL].Text	= Util.Get_NationName(BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs._nationality);
		
		if ( BaseGame.record != null && BaseGame.ranking != null ){
			// record is read in ranking order: record[i] belongs to the player whose line number
			// sits at ranking[i].
			for ( int i = 0; i < BaseGame.record.Length; ++i )
			{
				if ( BaseGame.myLineNumber == BaseGame.ranking[i] ){
					_digitalBoard_left[(int)DBoard.DB_SCORE].Text	= string.Empty + BaseGame.record[i];
					_digitalBoard_left[(int)DBoard.DB_TOTAL].Text	= string.Empty + shoot_count;
				}
			}	
		}
		
		//we need robot pointer
		if ( BaseGame.ranking == null ){
			// Without a ranking, slot 1 is shown as the opponent with zero scores.
			_digitalBoard_right[(int)DBoard.DB_NAME].Text		= BaseGame.humanObj[1]._playerAttrs._playerName;
			_digitalBoard_right[(int)DBoard.DB_NATIONAL].Text	= Util.Get_NationName(BaseGame.humanObj[1]._playerAttrs._nationality);
			_digitalBoard_right[(int)DBoard.DB_SCORE].Text		= "0";
			_digitalBoard_right[(int)DBoard.DB_TOTAL].Text		= "0";
		return ;	}
		
		//right
		int pointer = BaseGame.ranking[0];
		int idx		= 0;
		_digitalBoard_right[(int)DBoard.DB_NAME].Text			= BaseGame.humanObj[pointer]._playerAttrs._playerName;
		_digitalBoard_right[(int)DBoard.DB_NATIONAL].Text		= Util.Get_NationName(BaseGame.humanObj[pointer]._playerAttrs._nationality);
		
		if ( BaseGame.record != null ){
			_digitalBoard_right[(int)DBoard.DB_SCORE].Text		= string.Empty + BaseGame.record[idx];
			_digitalBoard_right[(int)DBoard.DB_TOTAL].Text		= string.Empty + shoot_count;
		}
		
	}
	
	//get total score in match
	private int
	GetBeforeGameTotalScore( int lineNumber_ ) //byValue
	{
		// Set 0 has no earlier total. Otherwise the sum covers set_record[0] through
		// set_record[setNumber-2]; with setNumber at 3 it adds sets 0 and 1. When lineNumber_
		// equals setNumber, the score comes from ArcGame.getScore instead.
		if ( BaseGame.setNumber == 0 )	return 0;	//0 based
		
		if ( lineNumber_ == BaseGame.setNumber ){	return ArcGame.getScore(BaseGame.setNumber);	}
		
		int total_score	= 0;
		for ( int i = 0; i < BaseGame.setNumber - 1; ++i )
		{	total_score += BaseGame.baseValues[lineNumber_].set_record[i];	}
		
		return total_score;
	}
	
	//- animation
	public void
	setScore( int _score, bool _isXten )
	{	string score 		= string.Empty + _score;
		setScoreData(_score, _isXten);
	
		// Scores 1 to 10 map to consecutive score sounds starting at SFX_ARC_SCORE_01; for
		// example, 7 plays SFX_ARC_SCORE_01+6, and 0 plays nothing.
		if ( 0 < _score && _score <= 10 )
		{ BaseGame.sound.Play_Sound( (CM_SOUND)( (int)CM_SOUND.SFX_ARC_SCORE_01+(_score-1) ), false ); }
		
		
		// After showing the score, the speed readout is set to 230 minus the wind times a random
		// factor from 0.1 to 6, truncated to an int; wind 5 with factor 2 shows 220.
		Display_Util.Show_FontUI("font_score_arc", "score_num", score);
		
		//Wind changed  every shot
		if( kmperh != null )
			kmperh.Text = ((int)(230f - ArcGame._arc_wind._wind * Random.Range(0.1f, 6f))).ToString ();
	}
}
