/*
 * Pushes any damageable host that enters the trigger toward the wall's edge on the side the host
 * is on.
 */
using UnityEngine;

public class Wall : MonoBehaviour {
	Transform transform;
	float _xExtent;

	void Awake() {
		transform = base.transform;
		_xExtent = gameObject.GetComponent<BoxCollider2D>().bounds.extents.x;
	}

	void OnTriggerEnter2D(Collider2D col) {
		DamageReceiver dr = col.gameObject.GetComponent<DamageReceiver>();
		if (dr != null) {
			Vector2 pPos = dr.Host.RigidBody.position;
			float pX = transform.position.x;
			// A wall at x 5 with extent 1 and a host at x 7 give a target x of 6.
			float xPos = (pPos.x > pX ? _xExtent : -_xExtent) + pX;
			dr.Host.PushAway(new Vector2(xPos, pPos.y));
		}
	}
}
