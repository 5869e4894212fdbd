/*
 * Creates a card copy of the assigned UISpell at a spawn point and records its scale right after
 * creation, so later calls can shrink it toward zero and back.
 */
using UnityEngine;

public class PurchaseButtonUIItem : MonoBehaviour
{
	private enum ShowState { Shown, Hidden, Scaling}
	public const float SCALE = .08f;
	
	UISpell _display; // Selected upgrade card
	public UISpell _objDisplay;

	public Transform _spawnPos;	
	
	int _layer; // Stores original layer at awake,
	Vector3 _initScale; // Store initial scale

	float _lastPos;

	void Awake()
	{
		this.enabled = false;
	}

	public void ScaleDisplay(float scale)
	{
		// Scale 0 gives zero size and 1 gives the scale recorded in GetDisplay, so GetDisplay must
		// have run first.
		this._display.transform.localScale = Vector3.Lerp(Vector3.zero, this._initScale, scale);
	}

	public void GetDisplay()
	{
		this._display = UISpellFactory.GetUISpell(this._objDisplay, this._spawnPos, gameObject.layer);
		this._display.Scale(SCALE);

		this._initScale = this._display.transform.localScale;
	}
	
	public GameObject Display { get { return this._display.gameObject; } }
}
