/*
 * Kills the host of any object with a DamageReceiver that enters this trigger.
 */
using UnityEngine;

public class KillZone : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D col) {
		DamageReceiver dr = col.gameObject.GetComponent<DamageReceiver>();
		if (dr != null) {
			dr.Host.Kill(true);
		}
	}
}
