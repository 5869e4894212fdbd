/*
 * Gives every child purchase button this container's required level and shows it on a label. Once
 * the menu manager signals it is ready, it shows, shrinks or hides the buttons' cards as the
 * container slides horizontally. Update acts only when x changes: Hidden fetches cards inside
 * Min..Max, Scaling resizes them toward the outer bounds, Shown holds full size.
 */
using UnityEngine;

public class PurchaseMinLevelSetter : MonoBehaviour 
{
	private enum ShowState { Shown, Hidden, Scaling}
	ShowState _state = ShowState.Hidden;

	public int _reqLevel = 1; // Required level for all pbtn purchases in this container
	public int _seperation = 200; // Pixel distance between card
	public UILabel _lbl; // Container of label displaying required level

	PurchaseButtonUIItem[] _pbtns;

	new UnityEngine.Transform transform;
	float _lastPos = float.NaN; // Differs from any position, so the first Update always checks it

	void Awake()
	{
		transform = base.transform;

		PurchaseButton[] btns = GetComponentsInChildren<PurchaseButton>();
		this._pbtns = new PurchaseButtonUIItem[btns.Length];

		for (int i = 0; i < btns.Length; i++)
		{
			btns[i].RequiredLevel = this._reqLevel; // Set required level for purchasing in the future

			this._pbtns[i] = btns[i].GetComponent<PurchaseButtonUIItem>();
		}
		
		if (this._lbl != null)
			this._lbl.text = this._reqLevel.ToString();

		MenuSkillUIItemManager.OnMinMaxReady += this.OnMinMaxReady;
		
		// Update stays off until the manager raises OnMinMaxReady, whose handler unsubscribes
		// itself after the first call.
		this.enabled = false;
	}

	void OnMinMaxReady()
	{
		MenuSkillUIItemManager.OnMinMaxReady -= this.OnMinMaxReady;
		this.enabled = true;
	}

	void OnEnable()
	{
		// Cards are fetched again on re-enable only if they were visible; a hidden group waits for
		// Update to bring it into range.
		if (this._state != ShowState.Hidden)
		{
			this.GetDisplay();
		}
	}

	void OnDisable()
	{
		if (this._state != ShowState.Hidden && !UserData.IsQuitting)
		{
			this.EnableDisplayObjs(false);
		}
	}
	
	void Update()
	{
		float currPos = this.transform.position.x;
		
		if (this._lastPos != currPos) // MenuSkillUIItem can move left or right
		{
			this._lastPos = currPos;
			
			switch(this._state){
			case ShowState.Shown:
				if (currPos < MenuSkillUIItemManager.MinStartShrink || currPos > MenuSkillUIItemManager.MaxStartShrink)
				{
					this._state = ShowState.Scaling;
					ScaleDisplay();
					CheckHidden(currPos);
				}
				break;
			case ShowState.Scaling:
				if (currPos < MenuSkillUIItemManager.MinStartShrink || currPos > MenuSkillUIItemManager.MaxStartShrink)
				{
					ScaleDisplay();
					CheckHidden(currPos);
				}
				else
				{
					for (int i = 0; i < _pbtns.Length; i++)
					{
						_pbtns[i].ScaleDisplay(1);
					}
					
					this._state = ShowState.Shown;
				}
				break;
			case ShowState.Hidden:
				if (currPos > MenuSkillUIItemManager.Min && currPos < MenuSkillUIItemManager.Max)
				{
					this.GetDisplay();
					this._state = ShowState.Scaling;
				}
				break;
			}
		}
	}

	void GetDisplay()
	{
		for (int i = 0; i < this._pbtns.Length; i++)
		{
			this._pbtns[i].GetDisplay();
		}

		// In Shown the cards keep their scale; otherwise they are sized for the current position.
		if (this._state != ShowState.Shown)
		{
			ScaleDisplay();
		}
	}
	
	public void ScaleDisplay()
	{
		float scale = 1f;
		
		if (this._lastPos < MenuSkillUIItemManager.MinStartShrink)
		{
			Vector2 MinToMinStart = Vector2.right * (MenuSkillUIItemManager.MinStartShrink - MenuSkillUIItemManager.Min);
			Vector2 MinToCurrent = (Vector2) this.transform.position - Vector2.right * MenuSkillUIItemManager.Min;
			
			// Scale is the fraction of the way from Min to MinStartShrink: with Min 0 and
			// MinStartShrink 100, x 25 gives 0.25.
			scale = Vector2.Dot(MinToCurrent, MinToMinStart.normalized) / MinToMinStart.magnitude;
		}
		else if (_lastPos > MenuSkillUIItemManager.MaxStartShrink)
		{
			Vector2 MaxToMaxStart = Vector2.right * (MenuSkillUIItemManager.MaxStartShrink - MenuSkillUIItemManager.Max);
			Vector2 MaxToCurrent = (Vector2) this.transform.position - Vector2.right * MenuSkillUIItemManager.Max;
			
			// Mirrors the left edge: with Max 1000 and MaxStartShrink 900, x 950 gives (-50 · -1)
			// / 100 = 0.5.
			scale = Vector2.Dot(MaxToCurrent, MaxToMaxStart.normalized) / MaxToMaxStart.magnitude;
		}
		
		for (int i = 0; i < this._pbtns.Length; i++)
		{
			this._pbtns[i].ScaleDisplay(scale);
		}
	}
	
	void CheckHidden(float pos)
	{
		// Outside Min..Max the cards are deactivated and the state returns to Hidden, so they are
		// fetched again on the way back.
		if (pos < MenuSkillUIItemManager.Min || pos > MenuSkillUIItemManager.Max)
		{
			this.EnableDisplayObjs(false);
			this._state = ShowState.Hidden;
		}
	}
	
	void EnableDisplayObjs(bool en)
	{
		for (int i = 0; i < this._pbtns.Length; i++)
		{
			this._pbtns[i].Display.SetActive(en);
		}
	}
}
