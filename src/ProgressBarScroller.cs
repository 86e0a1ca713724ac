/*
 * Animates a UIProgressBar toward a target by moving Value one unit per second in the direction
 * SetTarget picks, and snaps to the target on overshoot. For a stamina bar, a zero target on an
 * occupied slot switches to time mode. In time mode, Update shows an mm:ss countdown to the next
 * stamina recovery instead of the stamina count. When the countdown ends, Update refreshes stamina
 * through Util and retargets the bar, which leaves time mode once stamina is above zero.
 */
using System;
using UnityEngine;

public class ProgressBarScroller : MonoBehaviour
{
	private void Awake()
	{
		this._progressBar = base.GetComponent<UIProgressBar>();
	}

	private void Start()
	{
		GameObject gameObject = GameObject.Find("03_stamina_time_text");
		if (gameObject != null)
		{
			this._timeTextObj = gameObject.GetComponent<SpriteText>();
			this._timeTextObjRenderer = gameObject.GetComponent<Renderer>();
			this._timeTextObjRenderer.enabled = false;
		}
		gameObject = GameObject.Find("03_stamina_text");
		if (gameObject != null)
		{
			this._staminaTextObj = gameObject.GetComponent<SpriteText>();
			this._staminaTextObjRenderer = gameObject.GetComponent<Renderer>();
		}
	}

	private void Update()
	{
		// While _dir is 0 the bar stays still even if Value differs from _targetPos. Going from
		// 0.2 toward 0.5 with _dir at 1 takes about 0.3 seconds.
		if (this._progressBar.Value != this._targetPos)
		{
			this._progressBar.Value += Time.deltaTime * (float)this._dir;
			if (this._dir == -1)
			{
				if (this._progressBar.Value < this._targetPos)
				{
					this._progressBar.Value = this._targetPos;
					this._dir = 0;
				}
			}
			else if (this._dir == 1 && this._progressBar.Value > this._targetPos)
			{
				this._progressBar.Value = this._targetPos;
				this._dir = 0;
			}
		}
		if (this._timeMode)
		{
			int slotIndex = BaseGame.slotIndex;
			if (Util.Get_Stamina(slotIndex) > 0)
			{
				float targetPos = (float)Util.Get_Stamina(slotIndex) / (float)Util.Get_StaminaMax(slotIndex);
				this.SetTarget(targetPos);
				return;
			}
			this._sec = Mathf.Max(new float[]
			{
				(float)(DateTime.Now - GameSaveLoad.instance.Get_Data().last_stamina_upd_dt[BaseGame.slotIndex]).TotalSeconds
			});
			this._sec = Mathf.Min(this._sec, (float)Util.Update_StaminaTime());
			this._targetPos = 0f;
			if (this._timeTextObj != null)
			{
				// Remaining seconds, floored at zero. With an interval of 300 and 75 seconds
				// elapsed this is 225, shown as 03:45.
				int num = Mathf.Max(Util.Update_StaminaTime() - (int)this._sec, 0);
				this._timeTextObj.Text = string.Format("{0:00}:{1:00}", num / 60, num % 60);
				if (num <= 0)
				{
					Util.Update_Stamina();
					int num2 = Util.Get_Stamina(slotIndex);
					int maxStamina = (int)Util.Get_StaminaMax(slotIndex);
					this._staminaTextObj.Text = num2.ToString() + "/" + maxStamina;
					float targetPos2 = (float)num2 / (float)maxStamina;
					this.SetTarget(targetPos2);
					// SetTarget with a ratio above zero has cleared time mode, so the count
					// replaces the countdown; otherwise the countdown stays.
					if (!this._timeMode)
					{
						this.ShowStaminaText(true);
						this.ShowTimeText(false);
						return;
					}
				}
			}
			this.ShowStaminaText(false);
			this.ShowTimeText(true);
		}
	}

	public void ShowStaminaText(bool show)
	{
		if (this._staminaTextObj != null)
		{
			if (this._staminaTextObjRenderer.enabled != show)
			{
				this._staminaTextObjRenderer.enabled = show;
			}
		}
	}

	public void ShowTimeText(bool show)
	{
		if (this._timeTextObj != null)
		{
			if (this._timeTextObjRenderer.enabled != show)
			{
				this._timeTextObjRenderer.enabled = show;
			}
		}
	}

	public void SetTarget(float targetPos)
	{
		// Zero stamina on a used slot enters time mode instead of moving the bar, and _targetPos
		// is reset only on the first entry.
		if (this._stamina && targetPos == 0f && !Util.Check_SlotEmpty(BaseGame.slotIndex))
		{
			if (!this._timeMode)
			{
				this._targetPos = 0f;
			}
			this._timeMode = true;
			return;
		}
		if (this._staminaTextObj != null && this._staminaTextObjRenderer.enabled)
		{
			this._staminaTextObjRenderer.enabled = false;
		}
		if (this._timeTextObj != null && !this._timeTextObjRenderer.enabled)
		{
			this._timeTextObjRenderer.enabled = true;
		}
		this.ShowStaminaText(true);
		this.ShowTimeText(false);
		this._timeMode = false;
		this._targetPos = targetPos;
		// Without _minusUse the bar always refills from zero; with it, the bar moves from its
		// current value up or down to the target.
		if (!this._minusUse)
		{
			this._progressBar.Value = 0f;
			this._dir = 1;
			return;
		}
		if (this._progressBar.Value > targetPos)
		{
			this._dir = -1;
			return;
		}
		this._dir = 1;
	}

	public float _targetPos;

	private UIProgressBar _progressBar;

	public bool _minusUse;

	public bool _stamina;

	private float _sec;

	private int _dir = 1;

	private bool _timeMode;

	private SpriteText _timeTextObj;

	private SpriteText _staminaTextObj;

	private Renderer _timeTextObjRenderer;

	private Renderer _staminaTextObjRenderer;
}
