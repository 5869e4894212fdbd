/*
 * Only logs a debug message on wake and does nothing else.
 */
using UnityEngine;

public class ForceDropOnHitTarget : MonoBehaviour {

	void Awake () {
		Debug.Log("DeleteMe Too");
	}
	
}
