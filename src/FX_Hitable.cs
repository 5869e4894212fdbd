/*
 * Spawns particles at the sibling Hitable_Obj's center plus _centerOffset, scaled by its current
 * size, when it is damaged, disposed or destroyed. On disposal it also places an instance of each
 * listed object at that point. Each handler is subscribed only when its effect is set, so the
 * spawn list is used only when _vfxDisposed is assigned.
 */
using UnityEngine;

[RequireComponent(typeof(Hitable_Obj))]
public class FX_Hitable : MonoBehaviour {
	public VFX _vfxDisposed;
	public VFX _vfxDestroy;
	public VFX _vfxHit;

	public Vector3 _centerOffset;

	public GameObject[] _objSpawnOnDispose;

	private Hitable_Obj _obj;
	
	private void Awake(){
		_obj = GetComponent<Hitable_Obj>();
		
		if(_vfxDisposed != null){
			_obj.OnObjectDisposed	+= OnObjDisposed;
		}
		if(_vfxDestroy != null){
			_obj.OnObjectDestroyed	+= OnObjDestroyed;
		}
		if(_vfxHit != null){
			_obj.OnObjectDamaged	+= OnObjHit;
		}
	}
	private void OnDestroy(){
		if(_vfxDisposed != null){
			_obj.OnObjectDisposed	-= OnObjDisposed;
		}
		if(_vfxDestroy != null){
			_obj.OnObjectDestroyed	-= OnObjDestroyed;
		}
		if(_vfxHit != null){
			_obj.OnObjectDamaged	-= OnObjHit;
		}
	}

	private void OnObjHit(int dmg,Vector3 pos,PopTextType pop){
		ParticleFactory.CreateParticle(_vfxHit,_obj.ObjectCenter + _centerOffset,_obj.CurrentSize);
	}
	private void OnObjDisposed(){
		ParticleFactory.CreateParticle(_vfxDisposed,_obj.ObjectCenter + _centerOffset,_obj.CurrentSize);
		for(int i = 0; i < _objSpawnOnDispose.Length; i++){
			// Each listed object yields one fetched instance, moved to the offset center.
			GameObject spawned = GameObjectFactory.GetObjectInstance(_objSpawnOnDispose[i].gameObject);
			spawned.transform.position = _obj.ObjectCenter + _centerOffset;
		}
	}
	
	private void OnObjDestroyed(){
		ParticleFactory.CreateParticle(_vfxDestroy,_obj.ObjectCenter + _centerOffset,_obj.CurrentSize);
	}


}
