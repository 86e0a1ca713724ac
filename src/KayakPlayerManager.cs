/*
 * Places, shows and hides the five kayak avatars for each stage of the KayakManager state machine,
 * and passes animation commands to the local player's animation controller. The constructor finds
 * KayakMain and KayakControl. setPlayerPosition then switches on the game state and moves avatars
 * to marker transforms from ExternalValueMgmt. Positions are applied to _kayakControl._KAvatar[i],
 * while rotations go to BaseGame.humanObj[i]._body.
 */
using UnityEngine;

/// <summary>
/// 사용자의 정보를 관장한다.
/// </summary>
public class KayakPlayerManager : cm_PlayerManager
{
    /// <summary>
    /// Public so KayakManager can reach the kayak controls directly, for stick angle, progress and
    /// effects.
    /// </summary>
    public KayakControl _kayakControl     = null;

    /// <summary>
    /// 생성자.
    /// </summary>
    public KayakPlayerManager() : base()
    {
        GameObject kayakStarter = GameObject.Find( "KayakStarter" );

		// Must be set before setPlayerPosition runs, because every placement reads the marker
		// positions through it.
		_kayakMain			= kayakStarter.GetComponent< KayakMain >();
        AttachedObject();

        _kayakControl = GameObject.Find("KayakControl").GetComponent<KayakControl>();
    }

    /// <summary>
    /// 반복 시작.
    /// </summary>
    public void Restart( bool isCreate )
    {
        // Unity's implicit bool check skips the restart when the component is missing.
        if( _kayakControl )
        {
            _kayakControl.Restart();
        }

    	// Loops over every entry of BaseGame.humanObj rather than playerMaxCout, resetting each
    	// player's data and hiding its equipment before the RESTART placement.
    	for (int i = 0; i < BaseGame.humanObj.Length; i++)
		{
            playersData[i].init();
            SetActiveRecursivelyEquip( i, false );
        }

        this.setPlayerPosition(GGameState.RESTART);
    }

    public void SetWorldPositionOfPlayer( int nIndex, Vector3 pos )
    {
        // Ignores indices at or above the player count and players without a human object.
        if( nIndex >= BaseGame.playerMaxCout || BaseGame.humanObj[nIndex] == null )
        {
            return;
        }

        _kayakControl._KAvatar[ nIndex ].transform.position = pos;

    }

    /// <summary>
    /// 포지션을 셋팅 시킨다.
    /// </summary>
    public void setPlayerPosition( GGameState state )
    {
        // Every branch below indexes the marker arrays with 0 to playerMaxCout-1 or with
        // myLineNumber, so those arrays need at least five entries.
        ExternalValueMgmt externalValueMgmt = this._kayakMain.getExternalValueMgmt();

        switch( state )
        {
            case GGameState.PROCESSING:
            {
            
            }
            break;
            case GGameState.RESTART:
            {
                // Resets each body's rotation, puts every avatar on the player-list markers, then
                // restarts KayakControl.
                for (int i = 0; i < BaseGame.playerMaxCout; i++)
                {
                    BaseGame.humanObj[i]._body.transform.rotation = Quaternion.Euler( 0.0f, 0.0f, 0.0f );
                    _kayakControl._KAvatar[i].transform.position = externalValueMgmt.pos_intro_playerlist[i].position;
                }
      
                _kayakControl.Restart();
            }
            break;
            case GGameState.BEGINNING_START: // 게임플레이 도중에 포지션 이동.
            {
                for (int i = 0; i < BaseGame.playerMaxCout; i++)
                {
                    _kayakControl._KAvatar[i].transform.position = externalValueMgmt.pos_intro_playerlist[i].position;
                    ShowPlayerChar( i, true );
                    SetActiveRecursivelyEquip( i, false );
                }
            }
            break;
            case GGameState.INTRODUCE:
            case GGameState.INTRODUCE_ALL_PLAYER:// 플레이어 소개 포지션.
            {
            }
            break;
            // Every avatar moves to the single-intro markers, but only the local player's line is
            // shown with equipment.
            case GGameState.INTRODUCE_EACH_PLAYER:
            {
                for (int i = 0; i < BaseGame.playerMaxCout; i++)
                {
                    if( i == BaseGame.myLineNumber )
                    {
                        ShowPlayerChar( i, true );
                        SetActiveRecursivelyEquip( i, true );

                    }else
                    {
                        ShowPlayerChar( i, false );
                        SetActiveRecursivelyEquip( i, false );
                    }
                    _kayakControl._KAvatar[i].transform.position = externalValueMgmt.pos_intro_player[i].position;


                }
            }
            break;
            // Only the local player's kayak moves to its start marker; the others keep their
            // current positions.
            case GGameState.ROUND:           // 게임플레이 도중에 포지션 이동.
            case GGameState.ROUND_START:
            {
                _kayakControl._KAvatar[ BaseGame.myLineNumber ].transform.position = externalValueMgmt.pos_start_play[ BaseGame.myLineNumber ].position;
            }
            break;
            case GGameState.PERSON_RECORD: // 개인 기록.
            {
                for (int i = 0; i < BaseGame.playerMaxCout; i++)
                {
                    // The local player keeps its position and visibility, while every other avatar
                    // is hidden and sent to the result markers.
                    if( i == BaseGame.myLineNumber )
                    {
                        continue;
                    }
                    ShowPlayerChar( i, false );
                    SetActiveRecursivelyEquip( i, false );
                    _kayakControl._KAvatar[i].transform.position = externalValueMgmt.pos_result[i].position;
                }
            }
            break;
            case GGameState.ROUND_RESULT: // 종합결과 절차
            case GGameState.TOTAL_RESULT:
            {
                // All avatars are shown without equipment, turned 180 degrees around Y, and placed
                // on the result markers.
                for (int i = 0; i < BaseGame.playerMaxCout; i++)
                {
                    ShowPlayerChar( i, true );
                    SetActiveRecursivelyEquip( i, false );

                    BaseGame.humanObj[i]._body.transform.rotation = Quaternion.Euler( 0.0f, 180.0f, 0.0f );
                    _kayakControl._KAvatar[i].transform.position = externalValueMgmt.pos_result[i].position;
                }
            }
            break;
            default:
            {
                // Any other state only writes a log line and moves nothing.
                Debug.Log( "state" + state );
            }
            break;
        }
    }

	/// <summary>
	/// Used by the awards step to show each of the top three.
	/// </summary>
	public void View_Character( bool _isview, int _index )
	{
		_kayakControl._KAvatar[ _index ].SetActiveRecursively( _isview );
	}

    public void Set_AwardAnimation( int _rank, int _index )
    {
    }

    public void PlayIntroduceAllplayer()
    {
    }

    public void playPersonRecordAnimation()
    {
    }

    /// <summary>
    /// This method and the two below act only on the local player's animation controller, chosen by
    /// BaseGame.myLineNumber.
    /// </summary>
    public void StartReadyAnimation()
    {
        kayakAniControl ani_control = _kayakControl.GetAniControl( BaseGame.myLineNumber );
        ani_control.PlayReadyAnimation();
    }

    public void SetUpdateAniControl( bool isUpdate )
    {
        kayakAniControl ani_control = _kayakControl.GetAniControl( BaseGame.myLineNumber );
        ani_control._is_Update = isUpdate;
    }
    public void SetImmediateReadyAnimation()
    {
        kayakAniControl ani_control = _kayakControl.GetAniControl( BaseGame.myLineNumber );
        ani_control.PlayImmediateReadyAnimation();
    }

    

};
