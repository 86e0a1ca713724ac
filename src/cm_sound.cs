/*
 * Plays game audio by lazily loading clips from a path table, indexed by the CM_SOUND enum, and
 * routing them to several AudioSources: three effect channels, a one-shot channel, a loop channel
 * and two music channels. GetAudioClip caches each clip on first use, loading it from an asset
 * bundle or from Resources. FadeBgm and Update crossfade between the two music sources and then
 * swap which one counts as the main music source. Awake must run before any play or Clear call,
 * because it builds the clip cache.
 */
using UnityEngine;
using System;

public class cm_sound : MonoBehaviour
{
	public AudioSource audio_effect;  //SFX
	public AudioSource audio_effect2; //SFX
	public AudioSource audio_effect3; //SFX
	public AudioSource audio_music;
	public AudioSource audio_music2;
	public AudioSource audio_loop;
	public AudioSource audio_oneshot;
	/// <summary>
	/// Always refers to either audio_music or audio_music2; a finished crossfade switches it to the
	/// other one.
	/// </summary>
	AudioSource audio_music_main;
	/// <summary>
	/// Cache holding one slot per CM_SOUND value; a null slot means the clip has not been loaded
	/// yet.
	/// </summary>
	AudioClip[] audio_clips;

	float _fadeTime;
	float _fadeDeltaTime;
	bool _fadeBgm;

	public bool _testSoundList;

	/// <summary>
	/// Position must match the CM_SOUND enum value used as the index, so entries are added or
	/// removed in step with the enum; Awake checks only that the counts match.
	/// </summary>
	string[] _audioClipNames = new string[] {
		"Sound/Athletics/voice_onyourmark",//ATH_ONYOURMARK,     	
		"Sound/Athletics/voice_getset",//ATH_GET_SET,			    
		"Sound/Athletics/voice_ready",//ATH_READY,				
		"Sound/Athletics/voice_go",//ATH_GO,					
		"Sound/Athletics/voice_foul",//ATH_FOUL,				
		"Sound/Athletics/voice_timeout",//ATH_Timeout,				
		"Sound/Athletics/voice_first_trial",//ATH_FIRST_TRIAL,		    
		"Sound/Athletics/voice_second_trial",//ATH_SECOND_TRIAL,		    
		"Sound/Athletics/voice_third_trial",//ATH_THIRD_TRIAL,		    
		"Sound/newrecord/voice_wr",//ATH_WR,					    
		"Sound/newrecord/voice_pb",//ATH_PB,					    
		"Sound/newrecord/voice_or",//ATH_OR,					    
		"Sound/newrecord/voice_level up",//ATH_LEVEL_UP,
		"Sound/event/voice_100m",//EVE_100M,					
		"Sound/event/voice_hurdles",//EVE_HURDLE,					
		"Sound/event/voice_triple jump",//EVE_TRIPLE_JUMP,				
		"Sound/event/voice_polevault",//EVE_POLE_VAULT,				
		"Sound/event/voice_freestyle",//EVE_FREESTYLE,				
		"Sound/event/voice_butterfly",//EVE_BUTTERFLY,				
		"Sound/event/voice_kayak",//EVE_KAYAK,					
		"Sound/event/voice_double trap",//EVE_DOUBLE_TRAP,				
		"Sound/event/voice_achery",//EVE_ARCHERY,					
		"Sound/event/voice_training",//EVE_TRAINING,				
		"Sound/event/voice_olympics",//EVE_OLYMPICS,				
		"Sound/event/voice_challenge",//EVE_CHALLENGE,				    
		"Sound/Athletics/sfx_speed_lock",//SFX_ATH_SPEED_LOCK,		    
		"Sound/Athletics/sfx_ath_foot1",//SFX_ATH_FOOT1,			    
		"Sound/Athletics/sfx_ath_foot2",//SFX_ATH_FOOT2,			    
		"Sound/Athletics/sfx_ath_jump",//SFX_ATH_JUMP,				
		"Sound/Athletics/sfx_ath_land1",//SFX_ATH_LAND1,			    
		"Sound/Athletics/sfx_ath_landfail",//SFX_ATH_LAND_FAIL,			
		"Sound/Athletics/sfx_ath_hurdle",//SFX_ATH_HURDLE,			    
		"Sound/public/sfx_play_button",//SFX_OK_BUTTON,				
		"Sound/Athletics/sfx_go1_gun",//SFX_GO_GUN,					
		"Sound/public/sfx_exp_eff",//SFX_EXP,					    
		"Sound/public/sfx_lock_eff",//SFX_LOCK,						
		"Sound/public/sfx_reward_popup",//SFX_REWARD,					
		"Sound/public/bg_mode_menu",//BGM_TITLE,						
		"Sound/public/bg_olympic_event",//BGM_LOBBY,					
		"Sound/public/bg_popup_start",//BGM_START,					
		"Sound/public/bg_popup_result",//BGM_RESULT,					
		"Sound/public/sfx_start_line01",//BGM_CLICK,						
		"Sound/Athletics/voice_disqualified",// ATH_DIS,
		"Sound/Athletics/sfx_pole_land1", //SFX_ATH_LAMD2,
		"Sound/Swim/sfx_swim_swim1", //SFX_SWIM_SWIM1,
		"Sound/Swim/sfx_swim_swim2", //SFX_SWIM_SWIM2,
		"Sound/Swim/sfx_swim_diving", //SFX_SWIM_DIVING,
		"Sound/Swim/sfx_swim_turn", //SFX_SWIM_TURN,
		"Sound/public/bg_title_menu",//BGM_KA,
		"Sound/public/bg_character_menu",//BGM_OLYMPIC,
		"Sound/public/voice_evsavo",//BGM_EVSAVO,
		"Sound/DoubleTrap/voice_set1",//DTR_SET1,
		"Sound/DoubleTrap/voice_set2",//DTR_SET2,
		"Sound/DoubleTrap/voice_set3",//DTR_SET3,
		"Sound/DoubleTrap/voice_set4",//DTR_SET4,
		"Sound/DoubleTrap/voice_set5",//DTR_SET5,
		"Sound/DoubleTrap/voice_set6",//DTR_SET6,
		"Sound/DoubleTrap/voice_set7",//DTR_SET7,
		"Sound/DoubleTrap/voice_set8",//DTR_SET8,
		"Sound/public/voice_one",
		"Sound/public/voice_two",
		"Sound/public/voice_three",
		"Sound/public/voice_four",
		"Sound/public/voice_five",
		"Sound/public/voice_six",
		"Sound/public/voice_seven",
		"Sound/public/voice_eight",
		"Sound/public/voice_nine",
		"Sound/public/voice_ten",
		"Sound/DoubleTrap/sfx_clay_reload",//DTR_RELOAD
		"Sound/DoubleTrap/sfx_clay_start",//DTR_START
		"Sound/DoubleTrap/sfx_clay_shoot",//DTR_SHOOT
		"Sound/DoubleTrap/sfx_clay_empty",//DTR_ENDRELOAD
		"Sound/Archer/sfx_arc_shoot",//ARC_SHOOT
		"Sound/Archer/sfx_arc_target",//ARC_TARGET
		"Sound/Archer/sfx_arc_targetx",//ARC_TARGETX
		"Sound/Archer/sfx_arc_combo",//ARC_COMBO
		"Sound/Archer/sfx_arc_wind1",//ARC_WIND1
		"Sound/Archer/sfx_arc_wind2",//ARC_WIND2
		"Sound/Archer/sfx_arc_wind3",//ARC_WIND3
		"Sound/Archer/sfx_arc_wind3",//ARC_SHAKE
		"Sound/Kayak/sfx_kayak_rapids",//KAYAK_RAPIDS
		"Sound/Kayak/sfx_kayak_row",//KAYAK_ROW
		"Sound/Kayak/sfx_kayak_wall",//KAYAK_WALL
		"Sound/Kayak/sfx_kayak_penalty",//KAYAK_PENALTY
		"Sound/Athletics/voice_foul",//ATH_FOUL2
		"Sound/public/bg_olympic_menu",//BGM_ENTER
		"Sound/public/bg_basic_menu",//BGM_BASIC
		"Sound/public/sfx_slot_move",//SFX_SLOT_ITEM_MOVE
		"Sound/public/sfx_basic_button",//SFX_BASIC_BUTTON
		"Sound/Athletics/sfx_ath_roll",//SFX_ATH_ROLL
		"Sound/public/sfx_popup_resultind",//SFX_POPUP_RESULT
		"Sound/Archer/sfx_arc_bow",//ARC_BOW
		"Sound/Kayak/sfx_kayak_stay",//KAYAK_STAY,
		"Sound/Kayak/sfx_kayak_roll",//KAYAK_ROLL,
		"Sound/Kayak/sfx_kayak_pass",//KAYAK_PASS,
		"Sound/Kayak/sfx_kayak_skip",//KAYAK_SKIP,
		"Sound/public/sfx_audience_clap",//CROWD_END
		"Sound/public/sfx_audience_1st",//CROWD_START1
		"Sound/public/sfx_audience_2nd",//CROWD_START2
		"Sound/public/sfx_audience_3rd",//CROWD_START3
		"Sound/public/sfx_stadium_noise",//CROWD_NOISE
		};

	public cm_sound()
	{

	}

	/// <summary>
	/// Drops every cached clip so the next GetAudioClip loads it again; audio_clips must already
	/// exist from Awake.
	/// </summary>
	public void Clear()
	{
		for( int i = 0; i < (int)CM_SOUND.MAX; i++ )
		{		
			audio_clips[i] = null;
		}
	} 

	~cm_sound()
	{

	}

	void Awake()
	{
		// Each unassigned source here falls back to the AudioSource on this GameObject, so several
		// channels may share one source; audio_effect3, audio_loop and audio_oneshot get no
		// fallback.
		if( !audio_effect && audio )
		{
			audio_effect = audio;
		}

		if( !audio_effect2 && audio )
		{
			audio_effect2 = audio;
		}

		if( !audio_music && audio )
		{
			audio_music = audio;
		}

		if( !audio_music2 && audio )
		{
			audio_music2 = audio;
		}

		audio_music_main = audio_music;

		audio_clips = new AudioClip[(int)CM_SOUND.MAX];
		for( int i = 0; i < (int)CM_SOUND.MAX; i++ )
		{		
			audio_clips[i] = null;
		}

		// Logs an error when the table length differs from CM_SOUND.MAX.
		if( _audioClipNames.Length != (int)CM_SOUND.MAX )
			Debug.LogError("_audioClipNames에 사운드 파일 경로를 추가나 삭제해 주세요.");

		// The check stops at the first path that fails to load, so each run reports at most one
		// missing file.
		if( _testSoundList )
		{
			for( int i = 0; i < (int)CM_SOUND.MAX; i++ )
			{		
				if(Resources.Load(_audioClipNames[i]) == null)
				{
					Debug.LogError(_audioClipNames[i] + " 사운드 파일이 없습니다.");
					break;
				}
			}
		}
	}

	void Update()
	{
		if( _fadeBgm )
		{
			_fadeDeltaTime += Time.deltaTime;
			// Linear fade progress, for example with fadeTime 2 and 0.5 seconds elapsed rate is
			// 0.25, giving the outgoing main source volume 0.75 and the incoming one 0.25.
			float rate = _fadeDeltaTime/_fadeTime;

			if(rate >= 1.0f)
			{
				rate = 1.0f;
				_fadeBgm = false;
			}

			// Volumes change only while sound is enabled; with sound off both sources keep their
			// current volumes.
			if(GameSaveLoad.instance.Get_Data().issoundfx)
			{
				if( audio_music_main == audio_music)
				{
					audio_music.volume = 1.0f-rate;
					audio_music2.volume = rate;
				}
				else
				{
					audio_music2.volume = 1.0f-rate;
					audio_music.volume = rate;				
				}
			}

			// On the frame the fade completes, the incoming source becomes main and the outgoing
			// one is stopped.
			if( !_fadeBgm )
			{
				if( audio_music_main == audio_music)
				{
					audio_music_main = audio_music2;
					audio_music.Stop();
				}
				else
				{
					audio_music_main = audio_music;
					audio_music2.Stop();
				}
			}
		}
	}

	public AudioClip GetAudioClip(int index)
	{
		AudioClip clip = audio_clips[index];
		if( clip == null )
		{	
			// On this branch the asset bundle is keyed by file name only, so
			// "Sound/Athletics/voice_go" is looked up as "voice_go".
			if(Util_Setting.Is_Google_Maket())
			{
				string path =  _audioClipNames[(int)index];
				path = path.Substring(path.LastIndexOf('/') + 1);	

				clip = AssetBundleManager._assetBundle.Load(path, typeof (AudioClip)) as AudioClip;	
				if(clip == null)
					Debug.Log("GetAudioClip : " + path);
			}
			else
			{
				clip = (AudioClip)Resources.Load(_audioClipNames[(int)index]);	
			}
			// A failed load stores null, so the load is tried again on the next call.
			audio_clips[index] = clip;
		}

		return clip;
	}

	/// <summary>
	/// Starts the next track on the idle music source at volume 0, and Update then raises it while
	/// lowering the main source over fadeTime seconds.
	/// </summary>
	public void FadeBgm(float fadeTime, CM_SOUND nextBgm)
	{
		_fadeTime = fadeTime;
		_fadeDeltaTime = 0;
		_fadeBgm = true;

		if( audio_music_main == audio_music)
		{
			audio_music2.volume = 0.0f;
			Play_Music(nextBgm,true,audio_music2);
		}
		else
		{			
			audio_music.volume = 0.0f;
			Play_Music(nextBgm,true,audio_music);
		}
	}

	/// <summary>
	/// Uses the audio_effect channel, which holds one clip at a time, so a new call replaces
	/// whatever that channel is playing; the clip is loaded even when sound is off.
	/// </summary>
	public void Play_Sound(CM_SOUND   _index, bool _isloop = false)
	{
		AudioClip clip = GetAudioClip((int)(_index));
		if( GameSaveLoad.instance.Get_Data().issoundfx)
		{
			audio_effect.loop = _isloop;
			audio_effect.clip = clip;
			audio_effect.Play();
		}
	}

	public void Play_Sound_Second(CM_SOUND   _index, bool _isloop = false)
	{
		AudioClip clip = GetAudioClip((int)(_index));
		if( GameSaveLoad.instance.Get_Data().issoundfx)
		{
			audio_effect2.loop = _isloop;
			audio_effect2.clip = clip;
			audio_effect2.Play();
		}
	}

	public void Play_Sound_Third(CM_SOUND   _index, bool _isloop)
	{
		AudioClip clip = GetAudioClip((int)(_index));
		if( GameSaveLoad.instance.Get_Data().issoundfx)
		{
			audio_effect3.loop = _isloop;
			audio_effect3.clip = clip;
			audio_effect3.Play();
		}
	}

	/// <summary>
	/// PlayOneShot lets repeated calls overlap on the same source instead of cutting each other
	/// off.
	/// </summary>
	public void Play_OneShot(CM_SOUND _index)
	{
		AudioClip clip = GetAudioClip((int)(_index));
		if( GameSaveLoad.instance.Get_Data().issoundfx)
		{
			audio_oneshot.PlayOneShot(clip);
		}
	}

	/// <summary>
	/// The source still plays when sound is disabled, only muted; when sound is on the volume is
	/// left as it was, which lets FadeBgm start at 0.
	/// </summary>
	void Play_Music(CM_SOUND   _index, bool _isloop, AudioSource source)
	{
		AudioClip clip = GetAudioClip((int)(_index));
		if( !GameSaveLoad.instance.Get_Data().issoundfx)
		{
			source.volume = 0;
		}

		source.loop = _isloop;
		source.clip = clip;
		source.Play();
	}

	public void Play_Music(CM_SOUND   _index, bool _isloop = false)
	{
		Play_Music(_index, _isloop, audio_music_main);
	}

	/// <summary>
	/// Compares clip references, so it is true only when the main music source is playing the
	/// cached clip for this index.
	/// </summary>
	public bool Play_MusicIsPlaying(CM_SOUND _index)
	{
		AudioClip clip = GetAudioClip((int)(_index));

		if( audio_music_main.isPlaying && audio_music_main.clip == clip)
			return true;

		return false;
	}

	/// <summary>
	/// Loops on the separate audio_loop source through the music path, so it is muted rather than
	/// skipped when sound is off.
	/// </summary>
	public void Play_Loop(CM_SOUND   _index)
	{
		Play_Music(_index, true, audio_loop);
	}

	public void Stop_Loop()
	{
		audio_loop.Stop();
	}

	/// <summary>
	/// Remaining seconds of this clip on the main music source, for example length 30 and time 12
	/// gives 18; it returns 0 when a different clip or nothing is playing.
	/// </summary>
	public float GetLifeTime(CM_SOUND   _index)
	{	
		AudioClip clip = GetAudioClip((int)(_index));
		if( audio_music_main.isPlaying && audio_music_main.clip == clip)
			return audio_music_main.clip.length - audio_music_main.time;

		return 0;
	}
	/// <summary>
	/// Affects only the current main music source, not the effect channels or the other music
	/// source.
	/// </summary>
	public void Play_SoundOn()
	{
		audio_music_main.volume = 1.0f;
	}

	/// <summary>
	/// Stops the first effect channel and mutes only the main music source; audio_effect2,
	/// audio_effect3, the loop and one-shot sources are untouched.
	/// </summary>
	public void Play_SoundOff()
	{
		Stop_Sound();
		audio_music_main.volume = 0.0f;
	}

	public void Stop_Sound()
	{
		audio_effect.Stop();
	}

	public void Stop_Sound2()
	{
		audio_effect2.Stop();
	}

	public void Stop_Music()
	{
		audio_music_main.Stop();
	}

	/// <summary>
	/// Pauses only the first effect channel and the main music source.
	/// </summary>
	public void Pause_Play()
	{
		audio_effect.Pause();
		audio_music_main.Pause();
	}

	/// <summary>
	/// Stops only the first effect channel and the main music source; a crossfade in progress keeps
	/// running on the other music source.
	/// </summary>
	public void Stop_ALLPlay()
	{
		audio_effect.Stop();
		audio_music_main.Stop();
	}
}
