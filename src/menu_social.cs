/*
 * Drives the Facebook and Twitter share buttons. Start binds three child buttons.
 * View_SocialButton shows or hides them and creates the listener and manager objects on the first
 * show, and each button handler calls Set_Step. Set_Step is a small state machine: entering a step
 * does its work at once, such as building a JSON post from the player's name, nation, placing and
 * record for PPPlugController. Update then polls the static socialstate strings on FacebookManager
 * or TwitterAndroidManager to move on to success, failure or the next step.
 */
using UnityEngine;
using LitJson;

public class menu_social : MonoBehaviour {

	public enum PLAYEREND_STEP {
		NULL,
		FACEBOOK_CHECK,
		FACEBOOK_SENDMESSAGE,
		TWITTER_CHECK,
		TWITTER_INIT,
		TWITTER_SENDMESSAGE,
		SOCIAL_SUCCESS,
		SOCIAL_FAIL,
		END
	};

	PLAYEREND_STEP m_playerend_step;
	bool m_isupdate;
	
	public enum IMAGE_TYPE {
		LOGO_IMG,
		GOLD_IMG,
		SLIVER_IMG,
		BRONZE_IMG
	};
	
	public Texture2D[]	_socialimage;
	
	/// <summary>
	/// These are text ids for LanguageManager.GetText, indexed by Get_PostType, which returns 0 to
	/// 5.
	/// </summary>
	string[]	_name = {"4053","4054","4055","4051","4058","4059"};
	string[]	_caption = {"4063","4064","4065","4077","4076","4075"};
	
	/// <summary>
	/// These are indexed by BaseGame.gameIndex, so the nine entries cover game indexes 0 to 8.
	/// </summary>
	string[]	_gamename = {"4078","4079","4080","4081","4082","4083","4084","4085","4086"};
	string[]	_gameunit = {"4066","4067","4068","4069","4070","4071","4072","4073","4074"};
	
	
	public GameObject		_FacebookEventListener;
	public GameObject		_FacebookManager;
	public GameObject		_TwitterAndroidEventListener;
	public GameObject		_TwitterAndroidManager;
	public GameObject		_TwitterEventListener;
	public GameObject		_TwitterManager;
	GameObject		m_FacebookEventListener;
	GameObject		m_FacebookManager;
	GameObject		m_TwitterEventListener;
	GameObject		m_TwitterManager;
	
	
	string m_facebookId = "YOUR_FACEBOOK_APP_ID";
	string m_twitterKey = "YOUR_TWITTER_CONSUMER_KEY" ;
	string m_twitterSecret = "YOUR_TWITTER_CONSUMER_SECRET" ;
	
	UIButton	buttonObjfacebook = null;
	UIButton	buttonObjtwitter = null;
	UIButton	buttonObjsocialBack = null;

	public void View_SocialButton(bool _isView) {
		
		// 중국모바일은 SNS 사용 못하게 처리함.
		if(Util_Setting.Get_Maket_type() == "CHINAMOBILE") {
			return;
			
		}

		// Resets any share in progress to NULL, which also gives Update nothing to poll.
		Set_Step(menu_social.PLAYEREND_STEP.NULL);		
		if(_isView == true)
		{
			buttonObjfacebook.Hide(false);
			buttonObjtwitter.Hide(false);
			buttonObjsocialBack.Hide(false);
		}
		else
		{
			buttonObjfacebook.Hide(true);
			buttonObjtwitter.Hide(true);
			buttonObjsocialBack.Hide(true);
		}
		// The listener and manager objects are created only on the first show, and a non-null
		// m_FacebookEventListener marks that they exist. The Twitter pair comes from the Android
		// prefabs.
		if(_isView == true && m_FacebookEventListener == null)
		{
			m_FacebookEventListener =  Instantiate(_FacebookEventListener,Vector3.zero, Quaternion.identity) as GameObject;
			m_FacebookManager = Instantiate(_FacebookManager,Vector3.zero, Quaternion.identity) as GameObject;
			
			m_TwitterEventListener = Instantiate(_TwitterAndroidEventListener,Vector3.zero, Quaternion.identity) as GameObject;
			m_TwitterManager = Instantiate(_TwitterAndroidManager,Vector3.zero, Quaternion.identity) as GameObject;
		}
	}
	
	void Set_MethodToInvoke() {
		GameObject parent = this.gameObject;
		
		if (parent == null)
			return;
		
		UIButton button = null;
			
		string[] childname = {"10_btn_facebook","11_btn_twitter","12_img_socialback"};
		string[] methodname = {"set_btn_facebook","set_btn_twitter"};
		// Each child is found by name. The third, the background image, is stored, but button is
		// set to null for it, so it gets no click method and methodname, which has two entries, is
		// never read at index 2.
		for(int i=0;i<childname.Length;i++) {
			if(i == 0) {
				buttonObjfacebook = ObjectTools.findChild(parent,childname[i]).GetComponent<UIButton>();
				button = buttonObjfacebook;
			}
			else if(i == 1) {
				buttonObjtwitter= ObjectTools.findChild(parent,childname[i]).GetComponent<UIButton>();
				button = buttonObjtwitter;
			}
			else if(i == 2) {
				buttonObjsocialBack = ObjectTools.findChild(parent,childname[i]).GetComponent<UIButton>();		
				button = null;
			}	
			if(button != null) {
				button.scriptWithMethodToInvoke = this;
				button.methodToInvoke = methodname[i];
				
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		
		m_FacebookEventListener = null;
		m_FacebookManager = null;
		m_TwitterEventListener = null;
		m_TwitterManager = null;
		
		Set_MethodToInvoke();
		Set_Step(menu_social.PLAYEREND_STEP.NULL);
	}
	
	public void set_btn_facebook() {
		Set_Step(menu_social.PLAYEREND_STEP.FACEBOOK_CHECK);
	}
	
	public void set_btn_twitter() {
		
		Set_Step(menu_social.PLAYEREND_STEP.TWITTER_INIT);
	}
	
	public void Set_Step(PLAYEREND_STEP _index) {
		// Entering a step may call Set_Step again, and the innermost step is the one left in
		// m_playerend_step. For example, FACEBOOK_CHECK ends as FACEBOOK_SENDMESSAGE, which Update
		// then polls. m_isupdate turns true only after the switch.
		m_isupdate = false;
		m_playerend_step = _index;
		
		switch(_index) {
		case PLAYEREND_STEP.NULL:
			break;
		case PLAYEREND_STEP.FACEBOOK_CHECK:
			// Setting socialstate to "NULL" before posting means Update reacts only to a result
			// that appears after this call.
			FacebookManager.socialstate = "NULL" ;
			
			Set_Step(menu_social.PLAYEREND_STEP.FACEBOOK_SENDMESSAGE);
			break;
		case PLAYEREND_STEP.FACEBOOK_SENDMESSAGE:
			FacebookManager.socialstate = "NULL" ;
			
			int index = Get_PostType();
			
			int gameIndex = BaseGame.gameIndex;
			
			JsonWriter jsonStr = new JsonWriter();
			jsonStr.WriteObjectStart();
				jsonStr.WritePropertyName("link");
				jsonStr.Write(Util_DevieceSetting.Get_ShotUrl());
				jsonStr.WritePropertyName("picture");
				jsonStr.Write(Util_Network.Get_SocialImage(index));
				jsonStr.WritePropertyName("name");
				jsonStr.Write(LanguageManager.GetText(4,_name[index]));
				jsonStr.WritePropertyName("caption");
				// The caption reads name (nation) | placing text | event name, record and unit,
				// taken from the local player's entry at BaseGame.myLineNumber.
				jsonStr.Write(BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs._playerName + " (" + Util.Get_NationName(BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs._nationality) + ") | " +
							  LanguageManager.GetText(4,_caption[index]) + " | " + 
							  LanguageManager.GetText(4,_gamename[gameIndex]) + " " + 
							  Util.Convert_RecordText(BaseGame.gameIndex,BaseGame.baseValues[BaseGame.myLineNumber].record,true) + " " + 
							  LanguageManager.GetText(4,_gameunit[gameIndex]) );
				jsonStr.WritePropertyName("description");
				jsonStr.Write(LanguageManager.GetText(4,"4090") );
			jsonStr.WriteObjectEnd();
		
			// The Facebook step passes 1 here, and the Twitter step passes 2.
			PPPlugController.openMessagePosting(1, jsonStr.ToString());
			
			break;
		
		case PLAYEREND_STEP.TWITTER_INIT:
			// Both Twitter entry steps clear the state and move straight on to posting.
			TwitterAndroidManager.socialstate = "NULL" ;
			Set_Step(menu_social.PLAYEREND_STEP.TWITTER_SENDMESSAGE);
			break;
		case PLAYEREND_STEP.TWITTER_CHECK:
			TwitterAndroidManager.socialstate = "NULL" ;
			Set_Step(menu_social.PLAYEREND_STEP.TWITTER_SENDMESSAGE);
			break;
		case PLAYEREND_STEP.TWITTER_SENDMESSAGE:
			TwitterAndroidManager.socialstate = "NULL" ;
			{
				int index2 = Get_PostType();
				
				int gameIndex2 = BaseGame.gameIndex;
				
				JsonWriter jsonStr2 = new JsonWriter();
				
				jsonStr2.WriteObjectStart();
					jsonStr2.WritePropertyName("message");
					// The tweet is a single message string that ends with the short URL and a
					// fixed hashtag.
					jsonStr2.Write(BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs._playerName + " (" + 
							  Util.Get_NationName(BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs._nationality) + 
							  ") | " + LanguageManager.GetText(4,_caption[index2]) + " | " + 
							  LanguageManager.GetText(4,_gamename[gameIndex2]) + " " + 
							  	Util.Convert_RecordText(BaseGame.gameIndex,BaseGame.baseValues[BaseGame.myLineNumber].record,true) + 
							LanguageManager.GetText(4,_gameunit[gameIndex2]) + " " + 
						  	  Util_DevieceSetting.Get_ShotUrl() + " " + "#London2012_Official_Mobile_Game");
				jsonStr2.WriteObjectEnd();
				PPPlugController.openMessagePosting(2, jsonStr2.ToString());
			}
			break;
		
		case PLAYEREND_STEP.SOCIAL_SUCCESS:
			Popup_Util.Hide_NetWorkPopup();
			
			break;
		case PLAYEREND_STEP.SOCIAL_FAIL:
			Popup_Util.View_NetWorkErrorPopup(this);
			
			break;
		
		}
		m_isupdate = true;

	}

	
	
	/// <summary>
	/// Picks a texture from _socialimage and encodes it as PNG: types 0 to 3 use index 0, and a
	/// type t above 3 uses t - 2, e.g. 4 gives 2 and 5 gives 3.
	/// </summary>
	byte[] Get_ImageEncording(int _type) {
		int imageinex = 0;
		if(_type > 3) {
			imageinex = _type - 3 + 1;
		}
		
		byte[] bytes =_socialimage[imageinex].EncodeToPNG();
		return bytes;
		
	}
	
	/// <summary>
	/// Polling waits until Set_Step has finished. Each frame it compares the static socialstate
	/// strings with SUCCESS, FAIL or INIT_SUCCESS, and any other value keeps the current step.
	/// </summary>
	void Update() {
		if(m_isupdate == false)
			return;
		
		switch(m_playerend_step) {
		case PLAYEREND_STEP.FACEBOOK_CHECK:
			if(FacebookManager.socialstate == "SUCCESS") {
				Set_Step(menu_social.PLAYEREND_STEP.FACEBOOK_SENDMESSAGE);
			}
			else if(FacebookManager.socialstate == "FAIL") {
				Set_Step(menu_social.PLAYEREND_STEP.SOCIAL_FAIL);
			}
			break;
		case PLAYEREND_STEP.FACEBOOK_SENDMESSAGE:
			if(FacebookManager.socialstate == "SUCCESS") {
				Set_Step(menu_social.PLAYEREND_STEP.SOCIAL_SUCCESS);
			}
			else if(FacebookManager.socialstate == "FAIL") {
				Set_Step(menu_social.PLAYEREND_STEP.SOCIAL_FAIL);
			}
			break;
		case PLAYEREND_STEP.TWITTER_INIT:
			if(TwitterAndroidManager.socialstate == "INIT_SUCCESS") {
				Set_Step(menu_social.PLAYEREND_STEP.TWITTER_CHECK);
			}
			break;
		case PLAYEREND_STEP.TWITTER_CHECK:
			if(TwitterAndroidManager.socialstate == "SUCCESS") {
				Set_Step(menu_social.PLAYEREND_STEP.TWITTER_SENDMESSAGE);
			}
			else if(TwitterAndroidManager.socialstate == "FAIL") {
				Set_Step(menu_social.PLAYEREND_STEP.SOCIAL_FAIL);
			}
			break;
		case PLAYEREND_STEP.TWITTER_SENDMESSAGE:
			if(TwitterAndroidManager.socialstate == "SUCCESS") {
				Set_Step(menu_social.PLAYEREND_STEP.SOCIAL_SUCCESS);
			}
			else if(TwitterAndroidManager.socialstate == "FAIL") {
				Set_Step(menu_social.PLAYEREND_STEP.SOCIAL_FAIL);
			}
			break;
		}
		
	}
	
	
	/// <summary>
	/// The result defaults to 2. In game mode 1, a rank below 3 gives 3 + rank (0 gives 3, 1 gives
	/// 4, 2 gives 5), otherwise 2. In other modes, the first of isGameReward[0], [1] and [2] that
	/// equals the player's line gives 0, 1 or 2, otherwise 2.
	/// </summary>
	int Get_PostType() {
		int posttype = 2;
		if(BaseGame.gameMode == 1) {
			if(BaseGame.baseValues[BaseGame.myLineNumber].rank < 3) {
				posttype = 3 + BaseGame.baseValues[BaseGame.myLineNumber].rank;
			}
			else if(BaseGame.isGameReward[2] == BaseGame.myLineNumber) {
				posttype = 2;
			}
		}
		else {
			if(BaseGame.isGameReward[0] == BaseGame.myLineNumber) {
				posttype = 0;
			}			
			else if(BaseGame.isGameReward[1] == BaseGame.myLineNumber) {
				posttype = 1;
			}
			else if(BaseGame.isGameReward[2] == BaseGame.myLineNumber) {
				posttype = 2;
			}
		}
		return posttype;
	}
	
	void Popup_NetDelayDelegate () {
		PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);
	}
}
