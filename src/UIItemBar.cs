/*
 * Runs one entry of the item list for a single spell. Init binds a spell and subscribes to its
 * completion and stack updates. Show and Hide toggle the entry while keeping its highlight state,
 * and Select drives the highlight animation and broadcasts the spell description. When the spell
 * completes, the entry deactivates itself, drops its subscriptions and raises OnItemDisabled so
 * its owner can remove it. Presses from its button are forwarded through OnItemPressed.
 */
using UnityEngine;

public class UIItemBar : MonoBehaviour {
	public static readonly Color COL_WHITE = new Color(1,1,1,1);

	public UILabel _label;
	public UISprite _progressBar;
	public UISpellDisplay _display;
	public Button _btn;
	public Animation _highlightAnim;
	public float _animStartTime = 0.15f;

	private Spell _spell;
	private Color _mainCol;
	private string _savedExtraInfo;
	private float _startAlphaBkg;
	private bool _selected;
	private int _id;
	private bool _hasSpell;

	public string ExtraInfo { get { return _savedExtraInfo; } }
	public Spell spell { get { return _spell; } }
	public int UIID { get { return _id; } }

	public event System.Action<UIItemBar> OnItemPressed;
	public event System.Action<UIItemBar> OnItemDisabled;

	void Awake () {
		_display.OnUISpellCreated += OnNewSpell;
		// Entries start inactive; with no spell bound yet, this only hides the display and raises
		// OnItemDisabled to any listener already attached.
		Activate(false);
		_btn.OnButtonHover += OnBtnPressed;
	}

	void OnDestroy () {
		_btn.OnButtonHover -= OnBtnPressed;
		_display.OnUISpellCreated -= OnNewSpell;

		ClearPreviousSpell();
	}

	//Passes up the button pressed activation to the manager
	public void OnBtnPressed (bool press) {
		if (press && OnItemPressed != null) {
			OnItemPressed(this);
		}
	}

	//New Spell has been created and then passed up from UISpellDisplay
	private void OnNewSpell (UISpell spell) {
		_mainCol = spell.Col;

		_progressBar.color = spell.Col;
	}

	//Highlight border
	public void Select (bool select) {
		if (select) {
			Messenger<Spell, string>.Broadcast(Messages.SPELL_DESCRIPTION_PANEL, _spell, _savedExtraInfo);
			PlayAnim(true);
		}
		else if (_selected) {
			PlayAnim(false);
		}

		_selected = select;
	}

	void PlayAnim (bool play) {
		if (play) {
			_highlightAnim.cullingType = AnimationCullingType.AlwaysAnimate;
			// The clip starts partway in, at _animStartTime (0.15 s by default), rather than at
			// zero.
			_highlightAnim[_highlightAnim.clip.name].time = _animStartTime;
			_highlightAnim.Play();

			_progressBar.color = COL_WHITE;
		}
		else {
			_highlightAnim.cullingType = AnimationCullingType.BasedOnRenderers;
			//Set to beginning
			_highlightAnim.clip.SampleAnimation(_highlightAnim.gameObject, 0f);
			_highlightAnim.Stop();

			_progressBar.color = _mainCol;
		}
	}

	//Called by manager, reactivate item and set default attributes
	public void Show () {
		if (_spell != null) {
			_display.UpdateSpell(_spell.UIDisplay, gameObject.layer);
		}

		NGUITools.SetActive(gameObject, true);

		// The highlight is replayed each time the selected entry is shown again.
		if (_selected)
			PlayAnim(true);
	}

	//Clear and disable
	public void Hide () {
		NGUITools.SetActive(gameObject, false);
		_display.HideSpell();
	}

	//Init spell stats
	public void Init (Spell spell, int uiDisplayID, string extraInfo) {
		_id = uiDisplayID;
		// Handlers on any previously bound spell are dropped first, so a reused entry is never
		// subscribed to two spells at once.
		ClearPreviousSpell();

		//Save for activating menu item when selected
		_savedExtraInfo = extraInfo;
		_spell = spell;
		_spell.OnSpellComplete += Kill;
		_spell.OnSpellMaxStackUpdate += UpdateLabel;
		_hasSpell = true;

		Activate(true);

		MidevikValues.ApplyTextColor(_label, spell.UIDisplay.Col);

		UpdateLabel();
	}

	void UpdateLabel () {
		// Stacking spells show the count over the maximum; for example, 2 of 3 stacks gives "2/3".
		// Single-stack spells show nothing.
		if (_spell.MaxStacks > 1)
			_label.text = string.Format("{0}/{1}", _spell.StackCount, _spell.MaxStacks);
		else 
			_label.text = string.Empty;
	}

	//Repostion in list
	public void Reposition (Vector3 target) {
		transform.localPosition = target;
	}

	//Spell Ended
	private void Kill () {
		Activate(false);
	}

	private void Activate (bool activate) {
		if (!activate) {
			_display.HideSpell();
			ClearPreviousSpell();
			
			if (OnItemDisabled != null)
				OnItemDisabled(this);
		}
		
		gameObject.SetActive(activate);
	}

	private void ClearPreviousSpell () {
		// The flag prevents unsubscribing twice, and prevents unsubscribing when the entry never
		// had a spell.
		if (_hasSpell) {
			_hasSpell = false;
			_spell.OnSpellComplete -= Kill;
			_spell.OnSpellMaxStackUpdate -= UpdateLabel;
		}
	}
}
