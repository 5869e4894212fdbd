using UnityEngine;

/// <summary>
/// Pooled spell card with the spell's colour, name and description. It stays on the transform it
/// follows, on the layer of whoever shows it, and flickers with the drop it sits on.
/// </summary>
public class UISpell : MonoBehaviour {
	public Color _col;
	public string _name;
	public string _description;

	public event System.Action<float> OnUISpellScaled;

	Transform transform;
	Transform _followTransform;
	Vector3 _initScale;
	FlickerVFX _flicker;
	Drop _drop;

	public Color Col { get { return _col; } }
	public string Name { get { return _name; } }
	public string Description { get { return _description; } }
	public Transform FollowTransform { get { return _followTransform; } }

	void Awake () {
		transform = base.transform;
		_initScale = transform.localScale;

		_flicker = GetComponent<FlickerVFX>();
		if (_flicker == null) {
			_flicker = gameObject.AddComponent<FlickerVFX>();
		}
	}

	/// <summary>
	/// A card back in the pool stops hearing its drop; FlickerVFX shows its renderers again.
	/// </summary>
	void OnDisable () {
		RemoveFlickerListener();
	}

	void LateUpdate () {
		// A destroyed target leaves the card where it last was.
		if (_followTransform != null) {
			transform.position = _followTransform.position;
		}
	}

	public void SetFollowTransform (Transform follow) {
		_followTransform = follow;
		transform.position = _followTransform.position;
	}

	public void UpdateLayer (int layer) {
		SetLayer(transform, layer);
	}

	/// <summary>
	/// Scale is relative to the prefab's scale, so 1 restores it.
	/// </summary>
	public void Scale (float scale) {
		transform.localScale = _initScale * scale;

		if (OnUISpellScaled != null) {
			OnUISpellScaled(scale);
		}
	}

	public void SetFlickerListener (Drop drop) {
		RemoveFlickerListener();
		_drop = drop;
		_drop.OnFlicker += OnFlicker;
	}

	void RemoveFlickerListener () {
		if (_drop != null) {
			_drop.OnFlicker -= OnFlicker;
			_drop = null;
		}
	}

	void OnFlicker (bool flicker) {
		if (flicker) {
			_flicker.StartFlicker();
		}
		else {
			_flicker.StopFlicker();
		}
	}

	static void SetLayer (Transform t, int layer) {
		t.gameObject.layer = layer;
		for (int i = 0; i < t.childCount; i++) {
			SetLayer(t.GetChild(i), layer);
		}
	}
}
