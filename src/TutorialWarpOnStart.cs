/*
 * At Start, or after _delay seconds if that is positive, activates an enemy, optionally warps it
 * with the given settings, and resets its hit state.
 */
using UnityEngine;

public class TutorialWarpOnStart : MonoBehaviour {
    public Abstract_Enemy _obj;
    public float _delay;

    public EnemyWarpProperties _warpProperties;
    public bool _warp = true;
	// Use this for initialization
	void Start () {
        // A zero or negative delay runs at once, without creating a timer.
        if(_delay > 0)
        {
            TimeDelay td = TimerManager.AddTimerCallBack<TimeDelay>(OnTDFinish, gameObject);
            td.StartDelay(_delay);
        }
        else
        {
            OnTDFinish();
        }
	}

    void OnTDFinish()
    {
        _obj.gameObject.SetActive(true);
        if(_warp)
        {
            _warpProperties.Warp(_obj);
        }
        
        _obj.ResetHitable();
    }


}
