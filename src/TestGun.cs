/*
 * Fires the assigned gun once each time the H key is pressed.
 */
using UnityEngine;

public class TestGun : MonoBehaviour
{
	public Gun_Abstract _gun;

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.H))
			_gun.FireBullet();
	}
}
