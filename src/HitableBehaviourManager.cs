/*
 * A per-enemy state machine that chooses which group of behaviours runs. Awake creates every
 * container's clones and indexes the containers by state value in _states. It also relays the
 * enemy's disposal, reset, charm, freeze, floor, landing, direction and damage events, plus game
 * pause, to the behaviour currently running. ChangeBehaviour is the switch point: it stops the
 * previous container's behaviour and starts a random one from the new state. Charmed enemies are
 * kept out of attack states.
 */
using UnityEngine;

[RequireComponent (typeof(Abstract_Enemy))]
public class HitableBehaviourManager : MonoBehaviour {
	/// <summary>
	/// One slot per enum name. The slots are indexed by enum value, so this relies on state values
	/// running from 0 to count−1.
	/// </summary>
	private static readonly int BEHAVIOUR_STATE_COUNT = System.Enum.GetNames(typeof(HitableBehaviourState)).Length;
	public HitableBehaviourContainer[] _behaviours;
	private Abstract_Enemy _obj;
	private HitableBehaviourContainer[] _states;
	private HitableBehaviourContainer _prevMainBehaviour;

	void Awake(){
		_obj = GetComponent<Abstract_Enemy>();
		_states = new HitableBehaviourContainer[BEHAVIOUR_STATE_COUNT];
		for(int i = 0; i < _behaviours.Length; i++){
			_behaviours[i].CreateBehaviours(_obj, this);
			// If two containers share a state, the later one takes the slot, though both still
			// create clones.
			_states[(int)_behaviours[i].BehaviourState] = _behaviours[i];
		}

		GameDelta.OnPaused += OnGamePaused;
		// The disposal handler is chosen once here; OnDestroy repeats the same test so it removes
		// the same handler.
		if(_states[(int)HitableBehaviourState.Death] != null){
			_obj.OnObjectDisposed += OnDeath;
		}else{
			_obj.OnObjectDisposed += OnDeathNoState;
		}
		_obj.OnObjectReset += OnReset;
		_obj.OnObjectCharmed += OnCharmed;
		_obj.OnObjectFrozen += OnObjFrozen;
		_obj.OnObjectHitFloor += OnObjHitFloor;
		_obj.OnObjectLand += OnObjectLand;
		_obj.OnObjectDirYChange += OnObjectDirYChange;
		_obj.OnObjectDirXChange += OnObjectDirXChange;
		_obj.OnObjectDamaged += OnObjectDamaged;
        Messenger<Levels>.AddListener(Messages.LEVEL_PRELOAD, OnLvlLoading);
	}

	void OnDestroy(){
		GameDelta.OnPaused -= OnGamePaused;
		if(_states[(int)HitableBehaviourState.Death] != null){
			_obj.OnObjectDisposed -= OnDeath;
		}else{
			_obj.OnObjectDisposed -= OnDeathNoState;
		}
		_obj.OnObjectReset -= OnReset;
		_obj.OnObjectCharmed -= OnCharmed;
		_obj.OnObjectFrozen -= OnObjFrozen;
		_obj.OnObjectHitFloor -= OnObjHitFloor;
		_obj.OnObjectLand -= OnObjectLand;
		_obj.OnObjectDirYChange -= OnObjectDirYChange;
		_obj.OnObjectDirXChange -= OnObjectDirXChange;
		_obj.OnObjectDamaged -= OnObjectDamaged;

		if(_prevMainBehaviour != null) {
            _prevMainBehaviour.StopBehaviour();
        }
		// Clones are left alone while the application is quitting.
		if(!UserData.IsQuitting){
			for(int i = 0; i < _behaviours.Length; i++){
				_behaviours[i].DestroyBehaviours();
			}
		}
        Messenger<Levels>.RemoveListener(Messages.LEVEL_PRELOAD, OnLvlLoading);
	}

    private void OnLvlLoading(Levels lvl) {
        if(_prevMainBehaviour != null) {
            _prevMainBehaviour.StopBehaviour();
        }
    }

	public void StartBehaviour(HitableBehaviourState state){
		ChangeBehaviour(state);
	}

	private void OnGamePaused(bool paused){
		// Pause is forwarded only while the enemy object is active.
		if(gameObject.activeSelf && _prevMainBehaviour != null && _prevMainBehaviour.PreviousBehaviour != null){
			_prevMainBehaviour.PreviousBehaviour.GamePaused(paused);
		}
	}

	private void OnDeath(){
		ChangeBehaviour(HitableBehaviourState.Death);
	}

	private void OnDeathNoState(){
		if(_prevMainBehaviour != null){
			_prevMainBehaviour.StopBehaviour();
		}
	}

	private void OnReset(){
		// A reset restarts the state whose enum value is 0, using that container's own state.
		ChangeBehaviour(_states[0].BehaviourState);
	}

	private void OnCharmed(bool charmed){
		// A charm only interrupts an attack state of a living enemy; other states keep running.
		if(charmed && _obj.g_isAlive && _prevMainBehaviour != null && IsAttackState(_prevMainBehaviour.BehaviourState)){
			ChangeBehaviour(HitableBehaviourState.Default);
		}
	}

	private void OnObjFrozen(bool frozen){
		if(_prevMainBehaviour != null && _prevMainBehaviour.PreviousBehaviour != null){
			_prevMainBehaviour.PreviousBehaviour.ObjectFrozen(frozen);
		}
	}

	private void OnObjHitFloor(){
		if(_prevMainBehaviour != null && _prevMainBehaviour.PreviousBehaviour != null){
			_prevMainBehaviour.PreviousBehaviour.ObjectHitFloor();
		}
	}

	private void OnObjectLand(HitFloorStatus status){
		if(_prevMainBehaviour != null && _prevMainBehaviour.PreviousBehaviour != null){
			_prevMainBehaviour.PreviousBehaviour.ObjectLand(status);
		}
	}

	private void OnObjectDirYChange(int dir){
		if(_prevMainBehaviour != null && _prevMainBehaviour.PreviousBehaviour != null){
			_prevMainBehaviour.PreviousBehaviour.ObjectDirYChange(dir);
		}
	}

	private void OnObjectDirXChange(int dir){
		if(_prevMainBehaviour != null && _prevMainBehaviour.PreviousBehaviour != null){
			_prevMainBehaviour.PreviousBehaviour.ObjectDirXChange(dir);
		}
	}

	private void OnObjectDamaged(int dmg, Vector3 pos, PopTextType pType){
		if(_prevMainBehaviour != null && _prevMainBehaviour.PreviousBehaviour != null){
			_prevMainBehaviour.PreviousBehaviour.ObjectDamaged(dmg, pos, pType);
		}
	}

	private void ChangeBehaviour(HitableBehaviourState state){
		// A request for a state with no container is ignored, and the current behaviour keeps
		// running.
		if(_states[(int)state] != null){
			// While charmed, an attack request runs Default instead; for example, Attack_2 becomes
			// Default.
			if(_obj.IsCharmed && IsAttackState(state)){
				state = HitableBehaviourState.Default;
			}
			// The previous behaviour is stopped before the new one starts, so only one clone is
			// enabled at a time.
			if(_prevMainBehaviour != null){
				_prevMainBehaviour.StopBehaviour();
			}
			_prevMainBehaviour = _states[(int)state];
			_prevMainBehaviour.SetMainBehaviour(this);
		}
	}

	private bool IsAttackState(HitableBehaviourState state){
		switch(state){
			case HitableBehaviourState.Attack_1:
			case HitableBehaviourState.Attack_2:
			case HitableBehaviourState.Attack_3:
				return true;
		}
		return false;
	}
}
