/*
 * Times the kayak run and shows it as text. SetLabTime INIT zeroes and stops the clock, START
 * zeroes and runs it, and FINISH stops it. While the clock runs, FixedUpdate adds elapsed time
 * each physics step and SetRecord pushes the time plus KayakControl's penalty seconds to the main
 * UI.
 */
using UnityEngine;

/// <summary>
/// 카약 카운터를 보여준다.
/// </summary>
public class KayakTimer : MonoBehaviour
{
    /// <summary>
    /// 구동
    /// </summary>
    private bool _starting                  = false;
    
    /// <summary>
    /// 시간.
    /// </summary>
    private float _currnt_time              = 0.0f;

    /// <summary>
    /// 시간 텍스트.
    /// </summary>
    public string _text_time                = "";

    private KayakControl _kayakControl      = null;

    void Awake()
    {
        _kayakControl = GameObject.Find( "KayakControl" ).GetComponent<KayakControl>();
    }

    /// <summary>
    /// 매 프레임 호출.
    /// </summary>
    void FixedUpdate( )
    {
        if( !_starting )
        {
            return ;
        }

        // In FixedUpdate, Unity's Time.deltaTime is the fixed physics step, so the clock advances
        // in fixed increments.
        this._currnt_time += Time.deltaTime;
        this.SetRecord( _currnt_time );
    }

    /// <summary>
    /// 레코드를 등록한다.
    /// </summary>
    public void SetRecord( float time_ )
    {
        // Penalties are added only to the displayed text; the UI also receives the raw time
        // separately.
        float record = time_ + _kayakControl.GetDemerits();

        this._text_time = Convert_KayakTimeText( record );
        if( UIKayakMainMgmt._isCreate )
        {
            UIKayakMainMgmt.SetRecord( this._text_time, time_);
        }
    }
    /// <summary>
    /// 레코드를 써준다.
    /// </summary>
    public void SetLabTime( K_SetTime type_ )
    {
        switch( type_ )
        {
            case K_SetTime.INIT :
            {
                this._starting      = false;
                this._currnt_time   = 0.0f;
                // Writes 0 plus any current penalties, so the display is reset together with the
                // clock.
                SetRecord( 0 );
            }
            break;
            case K_SetTime.START :
            {
                // Restarts from zero without writing; the first update comes on the next physics
                // step.
                this._starting = true;
                this._currnt_time = 0.0f;
            }
            break;
            case K_SetTime.FINISH :
            {
                this._starting = false;
            }
            break;
            default :
            {
                return;
            }
        }

    }

    /// <summary>
    /// 시간을 텍스트로 변환한다.
    /// </summary>
    public static string Convert_KayakTimeText( float _time )
    {
        // Truncates instead of rounding. For 12.345, pow1 is 12 and pow2 is 34 (1234.5 % 100 =
        // 34.5, then cast to int), which gives "12.34".
        string helpString;
        int pow2 = (int)(( _time * 100 % 100 ) );
        int pow1 = 0;
        pow1 = (int)_time;
        helpString = string.Format( "{0:0}.{1:00}", pow1, pow2 );

        return helpString;
    }
};
