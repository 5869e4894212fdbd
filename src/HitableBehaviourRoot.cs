/*
 * Event hub on each behaviour clone: the manager calls its methods and it re-raises them as events
 * for the HitableBehaviour components on the same object. Init stores the enemy, lets listeners
 * initialise, and deactivates the object. EnableBehaviour activates or deactivates the object. The
 * relay methods forward only while the behaviour is enabled, so inactive clones receive no enemy
 * events.
 */
using UnityEngine;

public class HitableBehaviourRoot : MonoBehaviour {
	public event System.Action<HitableBehaviourRoot, HitableBehaviourManager> OnBehaviourInit;
	public event System.Action<bool> OnEnableBehaviour;
	public event System.Action<bool> OnGamePaused;
	public event System.Action<bool> OnObjFrozen;
	public event System.Action OnObjHitFloor;
	public event System.Action<HitFloorStatus> OnObjectLand;
	public event System.Action<int, Vector3, PopTextType> OnObjectDamaged;
	public event System.Action<int> OnDirYChange;
	public event System.Action<int> OnDirXChange;

	private bool _behaviourEnabled;
	private Abstract_Enemy _enemy;
	
	public void Init(Abstract_Enemy obj, HitableBehaviourManager manager){
		_enemy = obj;
		if(OnBehaviourInit != null) {
			OnBehaviourInit(this, manager);
		}
		// The object stays inactive until EnableBehaviour(true) is called.
		gameObject.SetActive(false);
	}

	public void EnableBehaviour(bool enable){
		// The call is ignored when the state is unchanged or when nothing listens. In that case
		// the object and the flag both stay as they were.
		if(enable != _behaviourEnabled && OnEnableBehaviour != null){
			_behaviourEnabled = enable;
			gameObject.SetActive(enable);
			OnEnableBehaviour(enable);
		}
	}

	public Abstract_Enemy Enemy{
		get { return _enemy; }
	}

	public void GamePaused(bool paused){
		if(_behaviourEnabled && OnGamePaused != null){
			OnGamePaused(paused);
		}
	}

	public void ObjectFrozen(bool frozen){
		if(_behaviourEnabled && OnObjFrozen != null){
			OnObjFrozen(frozen);
		}
	}

	public void ObjectHitFloor(){
		if(_behaviourEnabled && OnObjHitFloor != null){
			OnObjHitFloor();
		}
	}

	public void ObjectLand(HitFloorStatus status){
		if(_behaviourEnabled && OnObjectLand != null){
			OnObjectLand(status);
		}
	}

	public void ObjectDirYChange(int dir){
		if(_behaviourEnabled && OnDirYChange != null){
			OnDirYChange(dir);
		}
	}

	public void ObjectDirXChange(int dir){
		if(_behaviourEnabled && OnDirXChange != null){
			OnDirXChange(dir);
		}
	}

	public void ObjectDamaged(int dmg, Vector3 pos, PopTextType pType){
		if(_behaviourEnabled && OnObjectDamaged != null){
			OnObjectDamaged(dmg, pos, pType);
		}
	}
}
