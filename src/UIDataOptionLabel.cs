/*
 * Shows a saved player integer in a label, refreshed by the data listener and read once in Start
 * for the selected player.
 */
using UnityEngine;

public class UIDataOptionLabel : MonoBehaviour {

	public DataInt _option;
	public UILabel _lblLevel;

	bool _hidden;

	public bool _showZero = true;
	void Awake()
	{
		UserData.AddDataIntListener(_option, UpdateSkillPoints);
	}
	void OnDestroy()
	{
		UserData.RemoveDataIntListener(_option, UpdateSkillPoints);
	}
	void Start()
	{
		UpdateSkillPoints(UserData.GetPlayerDataInt(UserData.PlayerSelected, _option));
	}
	void UpdateSkillPoints(int val)
	{
		// Zero or negative values hide the label unless _showZero is set. _hidden means the label
		// is only re-activated once it has been hidden.
		if(val > 0 || _showZero)
		{
			if(_hidden)
			{
				_hidden = false;
				NGUITools.SetActive(_lblLevel.gameObject, true);
			}
			_lblLevel.text = val.ToString();
		}
		else
		{
			NGUITools.SetActive(_lblLevel.gameObject, false);
			_hidden = true;
		}
	}
}
