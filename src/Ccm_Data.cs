using UnityEngine;

/// <summary>
/// Animation helpers that track one clip name in nowAniName. KayakPlayerData repeats this class,
/// except that its methods return nothing.
/// </summary>
public class ArcPlayerData {
	public float maxSpeed = 5.0f;
	public float speed;
	public float boostStartTime;
	public float boostEnergy;
	public float direction = 1.0f; // 이게 방향을 바꾸는것. -1.0f 이런식으로 
	
	public string nowAniName; // 현재 실행되고 잇는 ANI 이름
	
	public float record;
	public float submergeLength = 4;
	public float submergeStart;
	
	public GameObject waterEffect;
	
	// 초기화
	public void init(){
		// Restores the same values as the field initializers.
		maxSpeed		= 5.0f;
		speed			= 0;
		boostStartTime	= 0;
		boostEnergy		= 0;
		direction		= 1.0f;
		nowAniName		= null;
		record			= 0;
		submergeLength	= 4;
		submergeStart	= 0;
		waterEffect		= null;
	}
	
	
	#region ANIMATION
	// 기본 대기모션 , (ani 타겟, ani 이름, crosfade 길이, 즉시적용시간, 시작시키는지 여부) 
	public bool AniStartIdle(GameObject root, string newAniName, float crosfadeLength, bool bImmediately, bool bStoptoplay)
	{
		if(root == null)
			return false;
		
		// Stopping first means nothing is playing, so the start below always goes through.
		if(bStoptoplay)
			root.animation.Stop();
		
		// 이미 진행되고 있다면 그냥 비워줌
		if(root.animation.IsPlaying(nowAniName) && bImmediately)
			return false;
	
		return AniStart(root,newAniName, crosfadeLength,bImmediately);
	}
	
	// ani 재생	, (ani타겟, ani이름, crosfade길이, 즉시적용시간, 이전 ani 진행여부에 상관없이 즉시적용여부)
	public bool AniStart(GameObject root, string newAniName, float crosfadeLength, bool bImmediately)
	{
		if(root == null)
			return false;
		
		if(bImmediately)
			root.animation.Stop();	
		
		// 새로운 ani가 시작되지 않으면 즉시 시작
		if(!root.animation.IsPlaying(nowAniName))
		{
			nowAniName = newAniName;
			root.animation.Play(nowAniName);
		}
		else					// 동작중이면 crosfade 완료후 변환
		{
			// The crossfade starts only near the end of the current clip. For example, length 2 s,
			// time 1.8 s and fade 0.3 s gives 0.2 < 0.3, so it fades. Otherwise the request is
			// dropped and returns false, so the caller must ask again.
			if(root.animation[nowAniName].length - root.animation[nowAniName].time < crosfadeLength)
			{
				root.animation.CrossFade(newAniName, crosfadeLength);
				nowAniName = newAniName;
			}
			else
				return false;
		}
		return true;
	}
	
	// ani 재생	, (ani타겟, ani이름)
	public void AniStart(GameObject root, string newAniName, float crosfadeLength){
		// With a zero fade and no stop, a clip still inside its length is never replaced.
		AniStart(root,newAniName,  crosfadeLength, false);
	}	
	
	// ani 재생	, (ani타겟, ani이름, 즉시적용시간) 
	public void AniStart(GameObject root, string newAniName, bool bImmediately){
		AniStart(root,newAniName,  0, bImmediately);
	}	
	
	// 퍼센트 ani 시작
	public void AniStartPercent(GameObject root, string newAniName, float percent){
		const float crosfadeLength = 0.0f;
		bool bImmediately = true;
		
		if(root == null)
			return;
		
		if(bImmediately)
			root.animation.Stop();
		
		// Speed 0 freezes the clip on the frame chosen below.
		root.animation[newAniName].speed = 0.0f;
		
		// 새로운 ani가 시작되지 않으면 즉시 시작
		if(!root.animation.IsPlaying(nowAniName))
		{
			nowAniName = newAniName;
			root.animation.Play(nowAniName);
		}
		else					// 동작중이면 crosfade 완료후 변환
		{
			if(root.animation[nowAniName].length - root.animation[nowAniName].time < crosfadeLength)
			{
				root.animation.CrossFade(newAniName, crosfadeLength);
				nowAniName = newAniName;
			}
		}
		
		// percent runs from 0 to 100. For example, a 2 s clip at 25 is held at 0.5 s.
		float end_time = (root.animation[newAniName].length * percent) / 100.0f;

		root.animation[newAniName].time = end_time;


	}	
	
	// 퍼센트 ani 시작 Reverse
	public void ReverseAniStartPercent(GameObject root, string newAniName, float percent){
		const float crosfadeLength = 0.0f;
		bool bImmediately = true;
		
		if(root == null)
			return;
		
		if(bImmediately)
			root.animation.Stop();
		
		// The clip plays backward at three times normal speed from the start time below.
		root.animation[newAniName].speed = -3.0f; // reverse
		
		// 새로운 ani가 시작되지 않으면 즉시 시작
		if(!root.animation.IsPlaying(nowAniName))
		{
			nowAniName = newAniName;
			root.animation.Play(nowAniName);
		}
		else					// 동작중이면 crosfade 완료후 변환
		{
			if(root.animation[nowAniName].length - root.animation[nowAniName].time < crosfadeLength)
			{
				root.animation.CrossFade(newAniName, crosfadeLength);
				nowAniName = newAniName;
			}
		}
		
		// For example, percent 100 on a 2 s clip starts at 2 s and reaches 0 after about 0.67 s.
		float start_time = (root.animation[newAniName].length * percent) / 100.0f;

		root.animation[newAniName].time = start_time;
	}			
	#endregion
}


public class KayakPlayerData {
	public float maxSpeed = 5.0f;
	public float speed;
	public float boostStartTime;
	public float boostEnergy;
	public float direction = 1.0f; // 이게 방향을 바꾸는것. -1.0f 이런식으로 
	
	public string nowAniName; // 현재 실행되고 잇는 ANI 이름
	
	public float record;
	public float submergeLength = 4;
	public float submergeStart;
	
	public GameObject waterEffect;
	
	// 초기화
	public void init(){
		maxSpeed		= 5.0f;
		speed			= 0;
		boostStartTime	= 0;
		boostEnergy		= 0;
		direction		= 1.0f;
		nowAniName		= null;
		record			= 0;
		submergeLength	= 4;
		submergeStart	= 0;
		waterEffect		= null;
	}
	
	
	#region ANIMATION
	// 기본 대기모션 , (ani 타겟, ani 이름, crosfade 길이, 즉시적용시간, 시작시키는지 여부) 
	public void AniStartIdle(GameObject root, string newAniName, float crosfadeLength, bool bImmediately, bool bStoptoplay)
	{
		if(root == null)
			return;
		
		if(bStoptoplay)
			root.animation.Stop();
		
		// 이미 진행되고 있다면 그냥 비워줌
		if(root.animation.IsPlaying(nowAniName) && bImmediately)
			return;
	
		AniStart(root,newAniName, crosfadeLength,bImmediately);
	}
	
	// ani 재생	, (ani타겟, ani이름, crosfade길이, 즉시적용시간, 이전 ani 진행여부에 상관없이 즉시적용여부)
	public void AniStart(GameObject root, string newAniName, float crosfadeLength, bool bImmediately)
	{
		if(root == null)
			return;
		
		if(bImmediately)
			root.animation.Stop();	
		
		// 새로운 ani가 시작되지 않으면 즉시 시작
		if(!root.animation.IsPlaying(nowAniName))
		{
			nowAniName = newAniName;
			root.animation.Play(nowAniName);
		}
		else					// 동작중이면 crosfade 완료후 변환
		{
			if(root.animation[nowAniName].length - root.animation[nowAniName].time < crosfadeLength)
			{
				root.animation.CrossFade(newAniName, crosfadeLength);
				nowAniName = newAniName;
			}
		}
	}
	
	// ani 재생	, (ani타겟, ani이름)
	public void AniStart(GameObject root, string newAniName, float crosfadeLength){
		AniStart(root,newAniName,  crosfadeLength, false);
	}	
	
	// ani 재생	, (ani타겟, ani이름, 즉시적용시간) 
	public void AniStart(GameObject root, string newAniName, bool bImmediately){
		AniStart(root,newAniName,  0, bImmediately);
	}
	
	
	
	// 퍼센트 ani 시작
	public void AniStartPercent(GameObject root, string newAniName, float percent){
		const float crosfadeLength = 0.0f;
		bool bImmediately = true;
		
		if(root == null)
			return;
		
		if(bImmediately)
			root.animation.Stop();
		
		root.animation[newAniName].speed = 0.0f;
		
		// 새로운 ani가 시작되지 않으면 즉시 시작
		if(!root.animation.IsPlaying(nowAniName))
		{
			nowAniName = newAniName;
			root.animation.Play(nowAniName);
		}
		else					// 동작중이면 crosfade 완료후 변환
		{
			if(root.animation[nowAniName].length - root.animation[nowAniName].time < crosfadeLength)
			{
				root.animation.CrossFade(newAniName, crosfadeLength);
				nowAniName = newAniName;
			}
		}
		
		float end_time = (root.animation[newAniName].length * percent) / 100.0f;

		root.animation[newAniName].time = end_time;

	}
	
	// 퍼센트 ani 시작 Reverse
	public void ReverseAniStartPercent(GameObject root, string newAniName, float percent){
		const float crosfadeLength = 0.0f;
		bool bImmediately = true;
		
		if(root == null)
			return;
		
		if(bImmediately)
			root.animation.Stop();
		
		root.animation[newAniName].speed = -3.0f; // reverse
		
		// 새로운 ani가 시작되지 않으면 즉시 시작
		if(!root.animation.IsPlaying(nowAniName))
		{
			nowAniName = newAniName;
			root.animation.Play(nowAniName);
		}
		else					// 동작중이면 crosfade 완료후 변환
		{
			if(root.animation[nowAniName].length - root.animation[nowAniName].time < crosfadeLength)
			{
				root.animation.CrossFade(newAniName, crosfadeLength);
				nowAniName = newAniName;
			}
		}
		
		float start_time = (root.animation[newAniName].length * percent) / 100.0f;

		root.animation[newAniName].time = start_time;
	}		
	#endregion
}
