/*
 * Holds the behaviour prefabs for one HitableBehaviourState of an enemy. CreateBehaviours clones
 * each prefab at the origin, keeps the clones across scene loads, and initialises them with the
 * enemy and the manager. SetMainBehaviour enables one clone picked at random, and StopBehaviour
 * disables the last one picked.
 */
using UnityEngine;

[System.Serializable]
public class HitableBehaviourContainer {
	public HitableBehaviourState _state;
	public HitableBehaviourRoot[] _pBehaviours;
	private HitableBehaviourRoot[] _behaviours;
	private static Vector3 V_POS = new Vector3(0f, 0f, 0f);
	private HitableBehaviourRoot _previousBehaviour;

	public void CreateBehaviours(Abstract_Enemy obj, HitableBehaviourManager manager){
        _behaviours = new HitableBehaviourRoot[_pBehaviours.Length];
		for(int i = 0; i < _pBehaviours.Length; i++){
			GameObject clone = GameObject.Instantiate(_pBehaviours[i].gameObject, V_POS, Quaternion.identity);
			_behaviours[i] = clone.GetComponent<HitableBehaviourRoot>();
			// The clones survive scene loads, so they are only removed through DestroyBehaviours.
			GameObject.DontDestroyOnLoad(clone);
			_behaviours[i].Init(obj, manager);
		}
	}	

	public void DestroyBehaviours(){
		for(int i = 0; i < _behaviours.Length; i++){
			GameObject.Destroy(_behaviours[i].gameObject);
		}
	}

	public void StopBehaviour(){
		if(_previousBehaviour != null){
			_previousBehaviour.EnableBehaviour(false);
		}
	}

	public void SetMainBehaviour(HitableBehaviourManager manager){
		int len = _behaviours.Length;
		if(len > 0){
			// The integer Random.Range excludes its maximum, so any index from 0 to len−1 can be
			// picked. An empty array leaves the previous pick unchanged.
			_previousBehaviour = _behaviours[Random.Range(0, len)];
			_previousBehaviour.EnableBehaviour(true);
		}
	}

	public HitableBehaviourRoot PreviousBehaviour{
		get { return _previousBehaviour; }
	}

	public HitableBehaviourState BehaviourState{
		get { return _state; }
	}

}
