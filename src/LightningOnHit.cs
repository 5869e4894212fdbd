/*
 * On a bullet's first target hit since it was enabled, fetches a Lightning instance and draws it
 * from the bullet to the target's center. OnEnable rearms this for reused bullets.
 */
using UnityEngine;

public class LightningOnHit : MonoBehaviour {
	public Bullet _bullet;
	public Lightning _lightning;
	
	private bool _canGenerate = true;
	private void Awake(){
		_bullet.OnBulletHitTarget += OnHitTarget;
	}
	private void OnEnable(){
		_canGenerate = true;
	}
	private void OnDestroy(){
		_bullet.OnBulletHitTarget -= OnHitTarget;
	}

	private void OnHitTarget(Hitable_Obj target){
		if(_canGenerate){
			_canGenerate = false;

			Lightning light = GameObjectFactory.GetObjectInstance(_lightning.gameObject).GetComponent<Lightning>();
			light.ShowLightning(_bullet.Position,target.ObjectCenter);
		}
	}
}
