/*
 * On a click, opens a confirmation box, and only after confirmation asks the user data to reset
 * skill attributes.
 */
using UnityEngine;

public class ResetSkillPointsButton : MonoBehaviour 
{
	public Button _btn;
	
	void Awake()
	{
		this._btn.OnButtonClick += this.OnBtnClick;
	}
	
	void OnDestroy()
	{
		this._btn.OnButtonClick -= this.OnBtnClick;
	}
		
	void OnBtnPress(bool press)
	{
		if (press)
			this.OnBtnClick();
	}

	void OnBtnClick()
	{
		ConfirmBox.Open(this.ResetConfirmed, "Reset skill points?");
	}

	void ResetConfirmed()
	{
		UserData.ResetSkillAttributes();
	}
}
