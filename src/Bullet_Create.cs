/*
 * Clones a BulletCreateBullet prefab and binds it to the given bullet. The clone is deactivated
 * but keeps splitting through its event handlers. SetSplitCount must follow Init.
 */
using UnityEngine;

public class Bullet_Create : MonoBehaviour 
{
	public BulletCreateBullet _splitter;

	private BulletCreateBullet _bCSplit;

	public void Init(BulletFast b)
	{
		_bCSplit = Instantiate(_splitter.gameObject).GetComponent<BulletCreateBullet>();
		_bCSplit.Init(b);
		_bCSplit.gameObject.SetActive(false);
	}

	public void SetSplitCount(int count)
	{
		_bCSplit.CustomCount = count;
	}
}
