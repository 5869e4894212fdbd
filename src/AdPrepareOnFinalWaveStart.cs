/*
 * Relays the final-wave-start event of the EnemyWaveManager on this GameObject as the static
 * OnPrepareAd event.
 */
using UnityEngine;

public class AdPrepareOnFinalWaveStart : MonoBehaviour {

	public static event System.Action OnPrepareAd;

	void Awake() {
		GetComponent<EnemyWaveManager>().OnFinalWaveStart += GameAdOnFinalWaveComplete_OnFinalWaveStart;
	}

	void GameAdOnFinalWaveComplete_OnFinalWaveStart () {
		if(OnPrepareAd != null) {
			OnPrepareAd();
		}
	}
}
