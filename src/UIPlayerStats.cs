/*
 * Caches the player's PlayerGameStats component whenever PlayerBehaviour announces a new player
 * instance.
 */
using UnityEngine;

public class UIPlayerStats : MonoBehaviour {
	private PlayerGameStats _stats;

	void Awake () {
		PlayerBehaviour.OnPlayerInstanceSet += PlayerSet;
	}

	void OnDestroy () {
		PlayerBehaviour.OnPlayerInstanceSet -= PlayerSet;
	}

	void OnEnable () {
	}

	void PlayerSet () {
		_stats = PlayerBehaviour.Instance.GetComponent<PlayerGameStats>();
	}
}
