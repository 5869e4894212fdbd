/*
 * Broadcasts the kill-all-enemies message whenever the bullet on the same object is disposed, and
 * unsubscribes when the object is destroyed.
 */
using UnityEngine;

[RequireComponent(typeof(Bullet))]
public class BulletKillAllEnemiesOnDispose : MonoBehaviour {

	void Awake(){
		GetComponent<Bullet>().OnBulletDisposed += BulletKillAllEnemiesOnDispose_OnBulletDisposed;
	}

	void OnDestroy(){
		GetComponent<Bullet>().OnBulletDisposed -= BulletKillAllEnemiesOnDispose_OnBulletDisposed;
	}

	void BulletKillAllEnemiesOnDispose_OnBulletDisposed ()
	{
		Messenger.Broadcast(Messages.KILL_ALL_ENEMIES);
	}
	
}
