/*
 * Plays a random clip when a hit object resets, is disposed or takes damage. Each event is
 * subscribed only if its clip array is non-empty, so PlaySound is only reached with clips
 * available. When _mustHaveAppeared is set, sounds stay silent until the object has appeared.
 */
using UnityEngine;

public class Hitable_ObjSFX : MonoBehaviour {
	public Hitable_Obj _obj;
	public AudioClipMidevik[] _auSpawn;
	public AudioClipMidevik[] _auDispose;
	public AudioClipMidevik[] _auDmg;
    public bool _dontPlayDmgOnPoison;
    public bool _mustHaveAppeared = true;
    public bool _playDmgOnDeath = true;

	void Awake(){
		// Falls back to the component on the same object when none is assigned.
		if(_obj == null){
			_obj = GetComponent<Hitable_Obj>();
		}
		if(_auSpawn.Length > 0){
			_obj.OnObjectReset += OnObjReset;
		}
		if(_auDispose.Length > 0){
			_obj.OnObjectDisposed += OnObjDisposed;
		}
		if(_auDmg.Length > 0){
			_obj.OnObjectDamaged += OnDmg;
		}
	}


	void OnDestroy(){
		if(_obj != null){
			if(_auSpawn.Length > 0){
				_obj.OnObjectReset -= OnObjReset;
			}
			if(_auDispose.Length > 0){
				_obj.OnObjectDisposed -= OnObjDisposed;
			}
			if(_auDmg.Length > 0){
				_obj.OnObjectDamaged -= OnDmg;
			}
		}
	}

	void OnObjReset(){
		PlaySound(_auSpawn);
	}

	void OnObjDisposed(){
		PlaySound(_auDispose);
	}

    void OnDmg(int dmg, Vector3 pos, PopTextType ptype) {
        // Poison damage is silent when _dontPlayDmgOnPoison is set.
        if(!_dontPlayDmgOnPoison || (_dontPlayDmgOnPoison && ptype != PopTextType.Poison)) {
            // With _playDmgOnDeath off, a sound plays only if current health minus this damage
            // stays above zero. For example, health 5 and damage 3 plays; health 5 and damage 5
            // does not.
            if(_playDmgOnDeath || (!_playDmgOnDeath && (_obj.g_currentHealth - dmg) > 0)) {
                PlaySound(_auDmg);
            }
        }
    }

	void PlaySound(AudioClipMidevik[] au){
        if(_obj.HasAppearedOnce || !_mustHaveAppeared) {
            SoundManager.PlaySound(au[Random.Range(0, au.Length)]);
        }
	}
}
