/*
 * Moves a drop toward a point with an ease-out curve once it has been told where to go. When the
 * Drop reports a pickup, this component and its pickup type are broadcast as a message.
 * GotoTransform or GotoPosition then starts the shared timer, records the start and target and
 * enables Update, which lerps along the eased curve. The timer callback disables Update again.
 */
using UnityEngine;

[RequireComponent(typeof(Drop))]
public class PickupMagnetObj : MonoBehaviour {
	private TimeDelayPlayer _tDelay;
	private Vector3 _targetPos;
	private Vector3 _startPos;
	private Camera _cam;
	private Drop _drop;
	private Transform transform;
	
	//-------------------
	// MonoBehaviour
	//-------------------
	private void Awake() {
		_drop = GetComponent<Drop>();
		_drop.OnItemPickedUp += OnPickedUp;

		// save components
		transform = GetComponent<Transform>();

		// The callback only switches Update off, so the object stays wherever the last Update left
		// it.
		_tDelay = TimerManager.AddTimerCallBack<TimeDelayPlayer>( delegate() {
			enabled = false;
		}, gameObject );

		enabled = false;
	}
	private void OnDestroy() {
		_drop.OnItemPickedUp -= OnPickedUp;
	}
	private void OnDisable() {
		enabled = false;
	}

	//-------------------
	// Logic
	//-------------------
	private void OnPickedUp(PlayerBehaviour pb) {
		Messenger<PickupMagnetObj, PickUpType>.Broadcast(Messages.MAGNET_ITEM_PICKED_UP, this, _drop._pickUpType);
	}

	public void GotoTransform(Camera cam, Transform t) {
		_cam = cam;
		// Maps the target's on-screen position under cam back into Camera.main's world space, so a
		// transform seen through one camera becomes a world point for the main camera; z is then
		// copied from the target itself.
		_targetPos = Camera.main.ScreenToWorldPoint(_cam.WorldToScreenPoint(t.position));
		_targetPos.z = t.position.z;

		GotoPosition(_targetPos, _drop.RemoveDelayPickup);
	}

	public void GotoPosition(Vector3 position, float time) {
		_tDelay.StartDelay(time);
		_targetPos = position;
		_startPos = transform.position;
		enabled = true;
	}

	private void Update() {
		transform.position = Vector3.Lerp( _startPos, 
										   _targetPos,
										   EaseFunctions.EaseQuad(_tDelay.g_timer, _tDelay.g_initTime, EaseType.EaseOut) );
	}
}
