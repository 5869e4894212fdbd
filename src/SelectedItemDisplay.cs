/*
 * Shows a spell's icon, title and description when a SPELL_DESCRIPTION_PANEL message arrives,
 * tinting the text and chosen sprites with the spell's colour. The spell and its formatted strings
 * are cached, so an inactive panel can apply them when it is enabled again. A null spell shows a
 * grey placeholder instead. UpdatePos slides the panel between its starting position and a target
 * transform according to how many rows are in use.
 */
using UnityEngine;

public class SelectedItemDisplay : MonoBehaviour {
    public UISpellDisplay _spell;
    public UILabel _title;
    public UILabel _description;
    public UISprite[] _coloredSprites;

    public Transform _targetPosMax;
    public MenuOffsetTransform _moffsetTransform;

    public Color _initColor = Color.gray;

    Spell _savedSpell;
    string _savedTitle = string.Empty;
    string _savedDesc = string.Empty;
    Vector3 _initPos;

	// Use this for initialization
	void Awake () {
        _initPos = transform.position;
		Messenger<Spell, string>.AddListener(Messages.SPELL_DESCRIPTION_PANEL, Show);
	}

    void OnDestroy() {
        Messenger<Spell, string>.RemoveListener(Messages.SPELL_DESCRIPTION_PANEL, Show);
    }

    void OnEnable() {
        if (_savedSpell != null) {
            UpdateSpell();
        }
    }

    void OnDisable() {
        if (_savedSpell != null && !UserData.IsQuitting) {
            _spell.HideSpell();
        }
    }

    public void UpdatePos(int numRows, int maxRows) {
        // For example, 3 of 6 rows places the panel halfway between the start position and the
        // target.
        _moffsetTransform.UpdatePos(Vector3.Lerp(_initPos, _targetPosMax.position, (float)numRows / (float)maxRows));
    }

    void Show(Spell spell, string extraInfo) {
        _savedSpell = spell;
        if (_savedSpell != null) {

            // For stacked spells with stat display turned on, the total across all stacks replaces
            // the extra info that was passed in.
            if (spell.StackCount > 1) {
                AttachableStatAdd aStatAdd = spell.GetComponent<AttachableStatAdd>();
                if (aStatAdd != null && aStatAdd.ShowStats)
                    extraInfo = aStatAdd.InfoTotalStacks;
            }
            _savedTitle = string.Format("{0}{1}", spell.UIDisplay.Name, extraInfo);
            // Underscores in the description become line breaks.
            _savedDesc = spell.UIDisplay.Description.Replace("_","\n");
        }
        // An inactive panel only caches the values, and OnEnable applies them later.
        if (gameObject.activeSelf) {
            UpdateSpell();
        }
    }

    void UpdateSpell() {
        if (_savedSpell != null) {
            _spell.UpdateSpell(_savedSpell.UIDisplay, gameObject.layer);
            _title.text = _savedTitle;
            _description.text = _savedDesc;
            MidevikValues.ApplyTextColor(_title, _savedSpell.UIDisplay.Col);
            MidevikValues.ApplyTextColor(_description, _savedSpell.UIDisplay.Col);
            ApplyColoredSprites(_savedSpell.UIDisplay.Col);
        } else {
            _spell.HideSpell();
            _title.text = "???";
            _description.text = "Item not found";
            MidevikValues.ApplyTextColor(_title, _initColor);
            MidevikValues.ApplyTextColor(_description, _initColor);
            ApplyColoredSprites(_initColor);
        }
    }

    void ApplyColoredSprites(Color col) {
        for (int i = 0; i < _coloredSprites.Length; i++) {
            // Each sprite keeps its own alpha and takes only the new colour.
            MidevikValues.ApplyBkgColor(_coloredSprites[i], col, _coloredSprites[i].alpha);
        }
    }
}
