/*
 * Shows one spell tile in an unlock list and makes it the single highlighted tile when hovered.
 * Init reads the spell's unlock status, fills in the display and bar colour only for New or
 * Unlocked spells, then sets the new badge and the lock cover. Hovering sends the spell and its
 * extra stat text to the description panel, and turns a New spell into a saved Unlocked one. A
 * static callback holds the last hovered tile's un-highlight method, so each hover clears the
 * previous tile first.
 */
using UnityEngine;
using System;

public class DropDisplay : MonoBehaviour
{
    public Button _btn;

    public UILabel _newLabel;
    public UISprite _newSprite;
    public UIWidget _lockedDisplay;



    public UISpellDisplay _display;
    public UISprite _progressBar;
    public Animation _highlightAnim;
    public float _animStartTime = 0.15f;

    Spell _spell;
    ItemUnlockedStatus _status;
    string _extraInfo = string.Empty;

    bool _pressed = false;
	// Use this for initialization

   
	void Awake() {
		_btn.OnButtonHover += OnBtnPressed;
	}

	public void Init(Spell spell){
        _status = UserData.CheckItemUnlocked(spell.SpellID);
        if (_status == ItemUnlockedStatus.New || _status == ItemUnlockedStatus.Unlocked)
        {
            _spell = spell;

            AttachableStatAdd att = _spell.GetComponent<AttachableStatAdd>();
            // Extra stat text is only produced for spells whose stat component asks for it;
            // otherwise the empty string is broadcast.
            if (att != null && att.ShowStats)
            {
                _extraInfo = att.GetExtraInfoStats(UserData.TotalAttributes);
            }

            _display.UpdateSpell(_spell.UIDisplay, gameObject.layer);
            _progressBar.color = _spell.UIDisplay.Col;
        }


        // Captured after the spell colour is applied, so un-highlighting returns the bar to it;
        // for locked spells it is whatever colour the bar already had.
        _initColor = _progressBar.color;
        ShowDisplay();
	}

    void ShowDisplay()
    {
        switch (_status)
        {
            case ItemUnlockedStatus.New:
                _newLabel.alpha = 1f;
                _lockedDisplay.enabled = false;

                MidevikValues.ApplyTextColor(_newLabel, _spell.UIDisplay.Col);
                MidevikValues.ApplyBkgColor(_newSprite, _spell.UIDisplay.Col, _newSprite.alpha);
                break;
            case ItemUnlockedStatus.Unlocked:
                _newLabel.alpha = 0f;
                _lockedDisplay.enabled = false;
                break;
            default:
                _newLabel.alpha = 0f;
                _lockedDisplay.enabled = true;
                break;

        }
    }
	
	void OnDestroy () {
		_btn.OnButtonHover -= OnBtnPressed;

        // Any tile being destroyed clears the shared callback, even one set by a different tile.
        if(DisplayPressed != null)
        {
            DisplayPressed = null;
        }
	}

    void OnDisplayPressed()
    {
        PlayAnim(false);
    }

	public void OnBtnPressed(bool press){
		// Only a hover onto a tile that is not yet highlighted acts; leaving it keeps the highlight.
		if(press && press != _pressed)
		{
            _pressed = press;

			// Un-highlights whichever tile was hovered last, before this tile takes over the
			// shared callback below.
			if(DisplayPressed != null)
				DisplayPressed.Invoke();

            PlayAnim (true);

            Messenger<Spell, string>.Broadcast(Messages.SPELL_DESCRIPTION_PANEL, _spell, _extraInfo);

            // From here on, this tile is the one the next hover will un-highlight.
            DisplayPressed = OnDisplayPressed;
            // Clearing the New status is saved at once, so the badge does not return on the next
            // visit.
            if(_status == ItemUnlockedStatus.New)
            {
                _status = ItemUnlockedStatus.Unlocked;
                UserData.SaveItemUnlocked(_spell.SpellID, _status);
                ShowDisplay();
            }

            
		}
	}
    void PlayAnim(bool play)
    {
        if (play)
        {
            _highlightAnim.cullingType = AnimationCullingType.AlwaysAnimate;
            // Starts partway into the highlight clip, at _animStartTime seconds (0.15 by default).
            _highlightAnim[_highlightAnim.clip.name].time = _animStartTime;
            _highlightAnim.Play();
            
        }
        else
        {
            _highlightAnim.cullingType = AnimationCullingType.BasedOnRenderers;
            // Sampling time 0 returns the object to the clip's first pose before stopping, so no
            // highlight pose is left behind.
            _highlightAnim.clip.SampleAnimation(_highlightAnim.gameObject, 0);
            _highlightAnim.Stop();
        }
        _pressed = play;

        if (_pressed)
        {
            _progressBar.color = COL_WHITE;
        }
        else
        {
            _progressBar.color = _initColor;
        }
    }
	

    public float Width{
        get {return _progressBar.width;}
    }

    Color _initColor;
    /// <summary>
    /// Static, so one callback is shared by every DropDisplay.
    /// </summary>
    static Action DisplayPressed;
    public static readonly Color COL_WHITE = new Color(1f, 1f, 1f, 1f);
}
