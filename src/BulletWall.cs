/*
 * On each gun shot, spawns a column of extra wall bullets stepped along the spawn point's up axis,
 * ahead of the main bullet and moving at its velocity. The count comes from the gun's wall bonus
 * stat. A temporary bullet is fetched first only to read the wall radius and is then deactivated.
 */
using UnityEngine;

[RequireComponent(typeof(Gun_Abstract))]
public class BulletWall : MonoBehaviour {
	private static Bullet _tempBullet;

	private Gun_Abstract _gun;

	void Awake () {
		_gun = GetComponent<Gun_Abstract>();
		_gun.OnShotFired += FireBulletWall;
	}

	void OnDestroy(){
		_gun.OnShotFired -= FireBulletWall;
	}

	void FireBulletWall (int mainbulletAmount)
	{
		int wallAmount = _gun.GunAttributes.GetStat(StatType.BulletWallBonus).Value;
		if(wallAmount > 0){
			Vector3 forward = _gun.SpawnPoint.forward;

			float seperation = _gun.BulletSeperation;

			//create a bullet so we can get the size.
			_tempBullet = BulletFactory.GetBulletWall(_gun.GunAttributes);

			Vector3 upOffset = _gun.SpawnPoint.up * (_tempBullet.g_bulletRadius*2); //the amount to move on Y for each bullet.

			Vector3 side = upOffset*(wallAmount + 1)/2;
			float splitAmount = wallAmount/2f;
			float mainbulletRadius = _gun.LastBullet.g_bulletRadius;

			Vector3 bulletPos = _gun.SpawnPoint.position + (forward*mainbulletRadius) + (forward*(mainbulletRadius+_tempBullet.g_bulletRadius + seperation)) - side;
			_tempBullet.gameObject.SetActive(false);
			//start spawning bullets
			for(int i = 0; i < wallAmount; i++){
				_tempBullet   = BulletFactory.GetBulletWall(_gun.GunAttributes);
				Vector3 pos = bulletPos + upOffset*(i+1);
				// Example: 3 wall bullets give splitAmount 1.5, so the offsets along forward are
				// -1.5, -0.5 and -1.5 separations, a V with the middle bullet furthest ahead.
				if(i < splitAmount){
					pos -= forward*(splitAmount-i)*seperation;
				}else{
					pos += forward*(splitAmount-i-1)*seperation;
				}

				_tempBullet.Spawn(pos , _gun.LastBullet.g_velocity, _gun.Shooter);
			}
		}
	}
}
