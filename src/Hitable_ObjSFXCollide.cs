using UnityEngine;

public class Hitable_ObjSFXCollide : MonoBehaviour {
	public AudioClipMidevik[] _audioClips;
    public bool PlayOnce = true;
    private bool _hasPlayed;

    void OnEnable() {
        _hasPlayed = false;
    }

    /// <summary>
    /// Only the first collision after each enable plays a clip; PlayOnce is not read here.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col) {
        if(!_hasPlayed) {
            _hasPlayed = true;
		    SoundManager.PlaySound(_audioClips[Random.Range(0, _audioClips.Length)]);
        }
	}

}
