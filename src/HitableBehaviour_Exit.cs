/*
 * Counts the events that subclasses report through IncreaseCount. After a random target drawn from
 * _count is reached, it asks the manager to switch to _exitState. The count is reset each time the
 * behaviour is enabled or, if configured instead, when the enemy resets.
 */
using UnityEngine;

public class HitableBehaviour_Exit : HitableBehaviour {

	public bool _resetCountOnEnable = true;
	public bool _resetCountOnObjReset = true;
	public bool _enemyMustBeVisible = true;
	public CustomMidevik.MinMaxIntValue _count;
	public HitableBehaviourState _exitState;
	private int _newCount;
	private int _currentCount;
	private bool _exited;
	private Abstract_Enemy _enemy;

	protected Abstract_Enemy Enemy{
		get { return _enemy; }
	}
	
	protected override void Init(HitableBehaviourRoot hb){
		_enemy = hb.Enemy;
		// The reset subscription is used only when counting persists across enables and
		// reset-on-reset is on.
		if(!_resetCountOnEnable && _resetCountOnObjReset){
			_enemy.OnObjectReset += OnEnemyReset;
		}
		ResetExitBehaviour();
	}

	protected override void BehaviourDestroy(HitableBehaviourRoot hb){
		if(_enemy != null){
		   	if(!_resetCountOnEnable && _resetCountOnObjReset){
				_enemy.OnObjectReset -= OnEnemyReset;
			}
		}
	}

	protected override void OnEnableBehaviour(bool en){
		if(en && _resetCountOnEnable){
			ResetExitBehaviour();
		}
	}

	void OnEnemyReset(){
		ResetExitBehaviour();
	}

	private void ResetExitBehaviour(){
		_currentCount = 0;
		_newCount = _count.RandomValue;
		_exited = false;
	}

    protected void IncreaseCount() {
		// While _enemyMustBeVisible is set, calls made before the enemy first appears are not
		// counted.
		if(_enemy.HasAppearedOnce || !_enemyMustBeVisible){
			_currentCount++;
			// For example, with a target of 3 the third call triggers the exit. The count returns
			// to 0 and a new target is drawn before the manager switches state.
			if(_currentCount >= _newCount){
				_newCount = _count.RandomValue;
				_exited = true;
				_currentCount = 0;
				Manager.StartBehaviour(_exitState);
			}
		}
	}

	protected bool HasAppearedOnce{
		get { return _enemy.HasAppearedOnce; }
	}

	protected bool HasExited{
		get { return _exited; }
	}

	protected bool EnemyMustBeVisible{
		get { return _enemyMustBeVisible; }
	}
}
