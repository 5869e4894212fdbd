/*
 * Unlocks dragon _num in user data whenever its drop is picked up; _num defaults to -1.
 */
using UnityEngine;

[RequireComponent( typeof( Drop ) )]
public class UnlockFamiliarOnPickup : MonoBehaviour
{
	public int _num = -1;

	void Awake ()
	{
		GetComponent<Drop>().OnItemPickedUp += OnItemPickup;
	}
	
	private void OnDestroy()
	{
		GetComponent<Drop>().OnItemPickedUp -= OnItemPickup;
	}

	private void OnItemPickup( PlayerBehaviour pb )
	{
		UserData.UnlockDragon( _num );
	}
}
