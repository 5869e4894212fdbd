/*
 * Spawns the landing effect when the Drop first reports hitting the ground, at the _pos marker's x
 * and z with y fixed at 0.5.
 */
using UnityEngine;

[RequireComponent(typeof(Drop))]
public class VFX_DropLand : MonoBehaviour {
	public VFX _vfxFirstLand;
	public Transform _pos;
	
	private void Awake () {
		GetComponent<Drop>().OnFirstHitGround += OnFirstHitGround;
	}
	private void OnDestroy () {
		GetComponent<Drop>().OnFirstHitGround -= OnFirstHitGround;
	}

	private void OnFirstHitGround() {
		ParticleFactory.CreateParticle(_vfxFirstLand, new Vector3(_pos.position.x, 0.5f, _pos.position.z));
	}
}
