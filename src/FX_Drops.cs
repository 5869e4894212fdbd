/*
 * Plays a pickup sound and spawns particles on the sibling Drop's events. After a release, it
 * keeps a fetched effect instance following the drop. Awake subscribes and turns Update off.
 * OnReleased fetches the instance and turns Update on, and removal or pickup hides the instance
 * and turns Update off again. _hasParticle records whether an instance is live.
 */
using UnityEngine;

[RequireComponent(typeof(Drop))]
public class FX_Drops : MonoBehaviour {
	public AudioClipMidevik _auPickedUp; 
	public VFX _vfxDisposed;
	public VFX _vfxRemoved;
	public VFX _vfxObj;
	
	public float _heightOffset;

	private static readonly Vector3 OFFSET = new Vector3(0,0,-1);
	private static readonly Vector3 UP_OFFSET = new Vector3(0,1,0);

	private Transform _vfx;	
	private Transform transform;
	private bool _hasParticle;

	private void Awake(){
		transform = base.transform;

		Drop dropScript = GetComponent<Drop>();
		dropScript.OnDropRemoved		+= OnRemoved;

		// OnReleased is wired only when a follower effect is set, so without one _hasParticle
		// stays false and Update never runs.
		if(_vfxObj != null){
			dropScript.OnDropReleased	+= OnReleased;
		}
		dropScript.OnDropDisposed		+= OnDropDisposed;
		dropScript.OnItemPickedUp		+= OnItemPickedUp;

		// Update reads _vfx, which stays null until OnReleased, so it starts disabled.
		this.enabled = false;
	}
	private void OnDestroy(){
		Drop dropScript = GetComponent<Drop>();
		dropScript.OnDropRemoved		-= OnRemoved;
		if(_vfxObj != null){
			dropScript.OnDropReleased	-= OnReleased;
		}
		dropScript.OnDropDisposed		-= OnDropDisposed;
		dropScript.OnItemPickedUp		-= OnItemPickedUp;
	}

	private void Update(){
		_vfx.position = transform.position + OFFSET;
	}

	private void OnReleased(){
		_vfx = GameObjectFactory.GetObjectInstance(_vfxObj.gameObject).transform;
		this.enabled = true;
		_hasParticle = true;
	}

	private void OnRemoved(){
		// The spawn point rises by _heightOffset, e.g. 0.5 places it half a unit above the drop.
		ParticleFactory.CreateParticle(_vfxRemoved,transform.position + UP_OFFSET * _heightOffset);
		if(_hasParticle){
			_vfx.gameObject.SetActive(false);
			this.enabled = false;
			_hasParticle = false;
		}
	}
	private void OnDropDisposed(Drop drop){
		ParticleFactory.CreateParticle(_vfxDisposed,transform.position + UP_OFFSET * _heightOffset);
	}

	private void OnItemPickedUp(PlayerBehaviour pb){
		SoundManager.PlaySound(_auPickedUp);

		if(_hasParticle){
			_vfx.gameObject.SetActive(false);
			this.enabled = false;
			_hasParticle = false;
		}
	}
}
