/*
 * Runs the top bar that shows the star count and a stamina gauge, plus two popups that its buttons
 * toggle. Awake and OnDestroy load and unload the bar through MenuLoader. m_topPanelType records
 * which popup is open, so a star or stamina button closes its own popup, swaps over from the other
 * one, or opens from none. toppoint_setData reads saved stars and slot stamina, caches the text
 * and gauge objects and redraws both, so it must run before update_startext or update_stamina.
 */
using System;
using UnityEngine;

public class cm_toppoint : MonoBehaviour
{

	/// <summary>
	/// At most one of the two popups is open at a time; NULL means neither.
	/// </summary>
	private TOPPANEL_TYPE m_topPanelType = TOPPANEL_TYPE.NULL;
	void Awake()
	{
		MenuLoader.GameTopBarLoad();
	}
	void OnDestroy()
	{
		MenuLoader.GameTopBarUnload();
	}
	// Use this for initialization
	void Start()
	{
		Set_MethodToInvoke();
		
		if(BaseGame.sound == null)
			BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
	}
	
	//스크립트 수행 처리
	void Set_MethodToInvoke()
	{
		//이벤트 메서드등록
		UIButton button = null;
		string[] buttonName= new string[]
		{
			"07_btn_pshop",
			"03_star_poup_bgBtn",
			"08_btn_sshop",
			"03_stamina_poup_bgBtn"
		};
		string[] methodInvoke = new string[]
		{
			"Set_Btn_Star",
			"Set_Btn_Star",
			"Set_Btn_Stamina",
			"Set_Btn_Stamina"
		};
		
		for(int i = 0;i < buttonName.Length;i++)
		{
			// Buttons are found by name anywhere in the scene, not only under this object; two
			// buttons open each popup.
			button = GameObject.Find(buttonName[i]).GetComponent<UIButton>();
			button.scriptWithMethodToInvoke = this;
			button.methodToInvoke = methodInvoke[i];
		}
	}
	
	//스텟초기화
	public void Set_init()
	{
		//띄워진창 다운시킴.
		switch(m_topPanelType)
		{
		case TOPPANEL_TYPE.STAR: 
			{
				ObjectTools.panelDismissBack("10_star_poup"); 
				break;
			}
		case TOPPANEL_TYPE.STAMINA: 
			{
				ObjectTools.panelDismissBack("11_stamina_poup"); 
				break;
			}
		}
		m_topPanelType = TOPPANEL_TYPE.NULL;
	}
	
	//소모 스테미나는 여기서
	public void Active_StaminaPanel()
	{
		//스테미나 패널 기본활성
		m_topPanelType = TOPPANEL_TYPE.STAMINA;
		//recovery
		ObjectTools.panelBringInForward("11_stamina_poup");
	}
	
	//버튼 이벤트 메서드
	public void Set_Btn_Star()
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		//창을역순으로
		switch(m_topPanelType)
		{
		case TOPPANEL_TYPE.NULL://기본은 열어두고..
			{
				//recovery
				ObjectTools.panelBringInForward("10_star_poup");
				m_topPanelType = TOPPANEL_TYPE.STAR;
				break;
			}
		case TOPPANEL_TYPE.STAR:
			{
				ObjectTools.panelDismissBack("10_star_poup");
				m_topPanelType = TOPPANEL_TYPE.NULL;
				break;
			}
		case TOPPANEL_TYPE.STAMINA:
			{
				ObjectTools.panelDismissBack("11_stamina_poup");
				//recovery
				ObjectTools.panelBringInForward("10_star_poup");
				m_topPanelType = TOPPANEL_TYPE.STAR;
				break;
			}
		}
	}
	
	public void Set_Btn_Stamina()
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		switch(m_topPanelType)
		{
		case TOPPANEL_TYPE.NULL:
			{
				//recovery
				ObjectTools.panelBringInForward("11_stamina_poup");
				m_topPanelType = TOPPANEL_TYPE.STAMINA;
				break;
			}
		case TOPPANEL_TYPE.STAR:
			{
				ObjectTools.panelDismissBack("10_star_poup");
				//recovery
				ObjectTools.panelBringInForward("11_stamina_poup");
				m_topPanelType = TOPPANEL_TYPE.STAMINA;
				break;
			}
		case TOPPANEL_TYPE.STAMINA:
			{
				ObjectTools.panelDismissBack("11_stamina_poup");
				m_topPanelType = TOPPANEL_TYPE.NULL;
				break;
			}
		}
	}
	
	//★,스태미너 초기화/갱신
	public void toppoint_setData()
	{
		plusstar = 0;
		//오브젝트 참조.
		GameObject pointPanel = gameObject;
		txtObj = (SpriteText)ObjectTools.findChild(pointPanel, "02_star_text").GetComponent("SpriteText");
		progressObj = (UIProgressBar)ObjectTools.findChild(pointPanel, "03_stamina_gauge").GetComponent("UIProgressBar");

		// Starts from the saved star total; the reward added below only changes the display and is
		// capped at Util.Get_MaxStar, so 120 saved plus a reward of 5 shows 125 unless the cap is
		// lower.
		m_viewstar = GameSaveLoad.instance.Get_Data().star;
		
		//스테미너
		if(Application.loadedLevelName == "menu_main")
		{
			// In the main menu an empty slot shows 0/0.
			if(!Util.Check_SlotEmpty(BaseGame.slotIndex))
			{
				m_viewstamina = Util.Get_Stamina(BaseGame.slotIndex);
				m_viewstaminaMax = Util.Get_StaminaMax(BaseGame.slotIndex);
			}
			else
			{
				m_viewstamina = 0;
				m_viewstaminaMax = 0;
			}	
		}
		else
		{
			// Outside the menu, stamina is reloaded only when the local player's human object
			// exists; otherwise the previous values stay.
			if(BaseGame.humanObj[BaseGame.myLineNumber] != null)
			{
				m_viewstamina = Util.Get_Stamina(BaseGame.slotIndex);
				m_viewstaminaMax = Util.Get_StaminaMax(BaseGame.slotIndex);
			}	
		}
		
		//오른 별갯수 보이기
		plusstar = BaseGame.rewardStar;
		viewstar += plusstar;
		if(viewstar > Util.Get_MaxStar())
		{
			viewstar = Util.Get_MaxStar();
		}

		//텍스트 처리
		update_startext();
		//스태미너 수치 처리
		Util.Update_Stamina();
		update_stamina();
	}
	
	//update 할 변수
	private int m_updatestar = 0;
	public int plusstar{ get{return m_updatestar;} set{m_updatestar = value;} }
	
	//보여줄 변수
	private int m_viewstar = 0;
	public int viewstar{ get{return m_viewstar;} set{m_viewstar = value;} }
	
	private int m_viewstamina = 0;
	public int viewstamina{ get{return m_viewstamina;} set{m_viewstamina = value;} }
	
	public void end_process()
	{
		plusstar = 0;
		viewstar = 0;
	}
	
	//컨트롤 오브젝트
	private SpriteText txtObj;
	private UIProgressBar progressObj;
	
	public void update_startext()
	{
		//텍스트 처리
		txtObj.Text = m_viewstar+string.Empty;
		//별갯수에따라서 스케일을 키웠다줄였다 한다
		if(txtObj.text.Length > 7)
		{
			txtObj.gameObject.transform.localScale = new Vector3(0.85f,0.85f,1f);
		}
		else
		{
			txtObj.gameObject.transform.localScale = new Vector3(1,1,1);
		}
	}
	
	private int m_viewstaminaMax = 0;
	
	public void update_stamina()
	{
		ProgressBarScroller pb = (ProgressBarScroller)progressObj.GetComponent("ProgressBarScroller");
		
		//0일때는 나누기를 하지 않는다.
		if(m_viewstaminaMax == 0)
		{
			if(pb != null)
			{
				pb.SetTarget(0);
			}
			else
			{
				progressObj.Value = 0;
			}
			progressObj.Text = String.Format("{0}/{1}",0,0);
		}
		else
		{
			// For 30 of 60 stamina the ratio is 0.5 and the label reads 30/60; if a
			// ProgressBarScroller is present, the gauge moves toward that target instead of being
			// set at once.
			float ratio =  ((float)m_viewstamina) / ((float)m_viewstaminaMax);
			if(pb != null)
			{
				pb.SetTarget(ratio);
			}
			else
			{
				progressObj.Value = ratio;
			}
			progressObj.Text = String.Format("{0}/{1}",m_viewstamina,m_viewstaminaMax);
		}
	}
	
	//공통
	public void start_moveAni()
	{
		// Closes any open popup before bringing the bar in.
		Set_init();
		ObjectTools.panelBringInForward("UI_Toppoint_Prefab");
	}
	public void stop_moveAni()
	{
	    ObjectTools.panelDismissBack("UI_Toppoint_Prefab");
	}
}
