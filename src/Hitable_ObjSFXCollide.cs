using UnityEngine;

public class Hitable_ObjSFXCollide : MonoBehaviour {
	public AudioClipMidevik[] _audioClips;
    public bool PlayOnce = true;
    private bool _hasPlayed;

    void OnEnable() {
        _hasPlayed = false;
    }

    /// <summary>
    /// With PlayOnce only the first collision after each enable plays a clip; otherwise each
    /// collision does.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col) {
        if(!_hasPlayed || !PlayOnce) {
            _hasPlayed = true;
		    SoundManager.PlaySound(_audioClips[Random.Range(0, _audioClips.Length)]);
        }
	}

}
