/*
 * Puts this object on the enemy-search layer and raises OnTargetFound for each 2D collider that
 * enters its trigger.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class EnemySearchCollider : MonoBehaviour {
	public event System.Action<Collider2D> OnTargetFound;

	void Awake () {
		gameObject.layer = LayerManager._lEnemySearch;
	}

	void OnTriggerEnter2D (Collider2D c) {
		if(OnTargetFound != null) {
			OnTargetFound(c);
		}
	}
}
