/*
 * Base class for behaviour components driven by a sibling HitableBehaviourRoot. Awake subscribes
 * to the root's init, enable, freeze and pause events and starts disabled. Subclasses implement
 * Init, which runs when the root raises its init event after the manager is stored, and
 * BehaviourDestroy, which runs on destruction.
 */
using UnityEngine;

[RequireComponent (typeof(HitableBehaviourRoot))]
public abstract class HitableBehaviour : MonoBehaviour {

	private HitableBehaviourManager _manager;
	private bool _pauseEnableSave;
	private bool _isEnabled;

	void Awake(){
		HitableBehaviourRoot root = GetComponent<HitableBehaviourRoot>();
		root.OnBehaviourInit += OnInit;
		root.OnEnableBehaviour += EnableBehaviour;
		root.OnObjFrozen += OnObjFrozen;
		root.OnGamePaused += OnGamePaused;
		enabled = false;
	}

	void OnDestroy(){
		HitableBehaviourRoot root = GetComponent<HitableBehaviourRoot>();
		root.OnBehaviourInit -= OnInit;
		root.OnEnableBehaviour -= EnableBehaviour;
		root.OnObjFrozen -= OnObjFrozen;
		root.OnGamePaused -= OnGamePaused;
		BehaviourDestroy(root);
	}

    protected abstract void Init (HitableBehaviourRoot holder);

    protected abstract void BehaviourDestroy (HitableBehaviourRoot holder);

	protected virtual void OnEnableBehaviour(bool en){
	}

    protected virtual void OnObjFrozen(bool frozen){
        // Freezing stops Update and unfreezing sets enabled to true; subclasses may override this.
        enabled = !frozen;
    }

    private void OnInit(HitableBehaviourRoot holder, HitableBehaviourManager manager){
		_manager = manager;
		Init(holder);
	}

    private void OnGamePaused(bool pause) {
        if(pause) {
            // Saves the current enabled state so that unpausing restores it instead of forcing the
            // component on.
            _pauseEnableSave = this.enabled;
            enabled = false;
        } else {
            enabled = _pauseEnableSave;
        }
    }

	private void EnableBehaviour(bool en){
		// The saved pause state is updated too, so an unpause after a disable does not turn the
		// behaviour back on.
		_pauseEnableSave = en;
		enabled = en;
		_isEnabled = en;
		OnEnableBehaviour(en);
	}

    // Properties
	protected HitableBehaviourManager Manager{ 
		get { return _manager; } 
	}

	protected bool IsEnabled{
		get { return _isEnabled; }
	}


}
