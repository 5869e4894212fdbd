/*
 * Plays the configured clips on one chosen bullet event, either one random clip or every clip.
 * Awake picks the play routine by mode and subscribes a single handler for the chosen event. The
 * handlers ignore their event arguments and all call that routine.
 */
using UnityEngine;

[RequireComponent(typeof(Bullet))]
public class BulletSFX : MonoBehaviour {
	public enum PlayMode {Random, All}

	public PlayMode _playMode;
	public AudioClipMidevik[] _audio;

	public BulletEvent _bEvent = BulletEvent.OnSpawn;

	private delegate void PlayAudio();
	private PlayAudio PlayAudioEvent;

	void Awake () {
		Bullet b = GetComponent<Bullet>();

		switch(_playMode){
		case PlayMode.Random:
			PlayAudioEvent += PlayRand;
			break;
		case PlayMode.All:
			PlayAudioEvent += PlayAll;
			break;
		}

		switch(_bEvent)
		{
		case BulletEvent.OnSpawn:
			b.OnBulletSpawned += PlaySpawn;
			break;
		case BulletEvent.OnHit:
			b.OnBulletHit += PlayHit;
			break;
		case BulletEvent.OnHitTarget:
			b.OnBulletHitTarget += PlayHitTarget;
			break;
		case BulletEvent.OnDispose:
			b.OnBulletDisposed += PlayDispose;
			break;
		}
	}

	private void PlaySpawn() {
		PlayAudioEvent();
	}

	private void PlayDispose() {
		// The dispose sound plays only while the bullet is visible.
		if(GetComponent<Bullet>().g_isVisible){
			PlayAudioEvent();
		}
	}

	private void PlayHit (Vector3 pos) {
		PlayAudioEvent();
	}

	private void PlayHitTarget(Hitable_Obj obj) {
		PlayAudioEvent();
	}

	private void PlayRand(){
		// Integer Random.Range excludes its upper bound, so any index from 0 to length minus one
		// can be picked.
		SoundManager.PlaySound(_audio[UnityEngine.Random.Range(0, _audio.Length)]);
	}

	private void PlayAll(){
		for(int i = 0; i < _audio.Length; i++){
			SoundManager.PlaySound(_audio[i]);
		}
	}
}
