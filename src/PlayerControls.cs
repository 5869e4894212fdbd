/*
 * Polls the keyboard each frame and forwards presses to the IControlListener that PlayerController
 * assigns. Bindings start from the defaults below, and Awake overwrites them with stored values
 * unless the store returns -1. Pause answers to two keys, and pause presses are dropped while a
 * confirm box or the skill menu is open.
 */
using UnityEngine;

public class PlayerControls: MonoBehaviour
{
	public IControlListener s_controlListener{set{_controlListener=value;}}
	private IControlListener _controlListener;
	private Vector2 _initPos;
	KeyCode	_keyLeft = KeyCode.A,
			_keyRight = KeyCode.D,
			_keyPause = KeyCode.Escape,
			_keyPause2 = KeyCode.P,
			_keySpell = KeyCode.Space;

	private void Awake()
	{
		LoadControl(ref _keyLeft, "CLeft");
		LoadControl(ref _keyRight, "CRight");
		LoadControl(ref _keyPause, "CPause");
		LoadControl(ref _keySpell, "CSpell");
	}

	private void LoadControl(ref KeyCode key, string name)
	{
		// A stored value other than -1 is cast straight to KeyCode, while -1 keeps the default
		// binding.
		int i = PlayerPrefsManager.GetControls(name);
		if(i!=-1)
		{
			key = (KeyCode)i;
		}
	}
	
	private void Update()
	{
		if(Input.GetKeyDown(_keyLeft))
		{
			_controlListener.LeftPress(true);
		}
		if(Input.GetKeyUp(_keyLeft))
		{
			_controlListener.LeftPress(false);
		}
		if(Input.GetKeyDown(_keyRight))
		{
			_controlListener.RightPress(true);
		}
		if(Input.GetKeyUp(_keyRight))
		{
			_controlListener.RightPress(false);
		}
		// Only the key-down for the spell is forwarded, and its release is not sent.
		if(Input.GetKeyDown(_keySpell))
		{
			_controlListener.SpellPress(true);
		}
		if(Input.GetKeyDown(_keyPause) || Input.GetKeyDown(_keyPause2))
		{
			if(!ConfirmBox.IsOpen && !MenuSkill.IsOpen)
				_controlListener.PausePress(true);
		}
	}
}
