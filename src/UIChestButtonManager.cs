/*
 * Places pooled chest buy buttons and discount tags on this UI layer over points in the game
 * world. Awake registers the singleton and pre-pools four of each prefab under this transform.
 * Each placement call takes a pooled copy, matches its layer to this object, resets its scale and
 * positions it.
 */
using UnityEngine;

public class UIChestButtonManager : MonoBehaviour {
	public Camera _cam;
	public Button_Chest _buyButton;
	public UILabel _discountTag;

	private static UIChestButtonManager _instance;
	public static UIChestButtonManager Instance { get { return _instance; } }

	private Transform _t;

	void Awake () {
		_instance = this;
		_t = GetComponent<Transform>();
		GameObjectFactory.InitPooledObjects(_buyButton.gameObject, 4, _t);
		GameObjectFactory.InitPooledObjects(_discountTag.gameObject, 4, _t);
	}

	public GameObject PlaceBuyButton (Vector3 pos) {
		GameObject g = GameObjectFactory.GetObjectInstance(_buyButton.gameObject, _t);
		g.layer = gameObject.layer;
		g.transform.localScale = Vector3.one;
		// The world point goes to screen space through the main camera, then back to world space
		// through the UI camera; the Vector2 cast sets z to zero, so the button sits on the UI
		// plane.
		g.transform.position = (Vector2)_cam.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(pos));

		return g;
	}

	public GameObject PlaceDiscountButton (Vector3 pos) {
		GameObject g = GameObjectFactory.GetObjectInstance(_discountTag.gameObject, _t);
		g.layer = gameObject.layer;
		g.transform.localScale = Vector3.one;
		g.transform.position = (Vector2)_cam.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(pos));
		return g;
	}

	public void PositionButton (Transform btn, Vector3 pos) {
		// Same conversion as the placement methods, for a button that is already placed.
		btn.position = (Vector2)_cam.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(pos));
	}
}
