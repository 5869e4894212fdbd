/*
 * On each reset of the object, gets a bubble instance from the factory and spawns it on the object
 * with no bonus stats.
 */
using UnityEngine;

public class BubbleShieldOnReset : MonoBehaviour 
{
    public Hitable_Obj _obj;
	public BubbleShield _shield;

	void Awake () 
	{
		_obj.OnObjectReset += OnObjReset;
	}

	void OnDestroy()
	{
		_obj.OnObjectReset -= OnObjReset;
	}

	void OnObjReset()
	{
		GameObjectFactory.GetObjectInstance(_shield.gameObject).GetComponent<BubbleShield>().SpawnBubble(_obj, null);
	}
}
