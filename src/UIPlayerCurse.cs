using UnityEngine;

/// <summary>
/// Shown while a curse is on the player, hidden once the last one ends.
/// </summary>
public class UIPlayerCurse : MonoBehaviour {
	PlayerBehaviour _player;

	void OnDestroy () {
		if (_player != null) {
			_player.Status.OnStatusActivated -= OnStatusActivated;
			_player.Status.OnStatusComplete -= OnStatusComplete;
		}
	}

	public void Init (PlayerBehaviour player) {
		_player = player;
		_player.Status.OnStatusActivated += OnStatusActivated;
		_player.Status.OnStatusComplete += OnStatusComplete;

		NGUITools.SetActive(gameObject, _player.Status.CheckStatusActive(StatusEffect.Cursed));
	}

	void OnStatusActivated (StatusAffector sA) {
		if (sA.StatusEffect == StatusEffect.Cursed) {
			NGUITools.SetActive(gameObject, true);
		}
	}

	void OnStatusComplete (StatusAffector sA, bool complete) {
		// The flag is true only when no curse is left on the player.
		if (complete && sA.StatusEffect == StatusEffect.Cursed) {
			NGUITools.SetActive(gameObject, false);
		}
	}
}
