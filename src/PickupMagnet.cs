/*
 * Listens for magnet pickup messages and, for items of this component's type, sends the picked
 * object toward this transform using _cam. The listener is removed on destroy.
 */
using UnityEngine;

public class PickupMagnet : MonoBehaviour {

	public Camera _cam;
	public PickUpType _type = PickUpType.Coin;

	private Transform transform;
	
	private void Awake(){
		Messenger<PickupMagnetObj,PickUpType>.AddListener(Messages.MAGNET_ITEM_PICKED_UP,OnItemPicked);
		
		transform = base.transform;
	}
	
	private void OnDestroy(){
		Messenger<PickupMagnetObj,PickUpType>.RemoveListener(Messages.MAGNET_ITEM_PICKED_UP,OnItemPicked);
	}
	
	private void OnItemPicked(PickupMagnetObj pu,PickUpType pType){
		if(_type == pType){
			pu.GotoTransform(_cam, transform);
		}
	}
}
