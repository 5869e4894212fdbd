/*
 * Manages one shield object made of PlayerShieldEffect pieces that follows a target at an offset.
 * PlayAnims attaches it to a target, cancels any pending close, sets the idle animations to a
 * shared random time and opens each piece. CloseShields plays the pieces backward and deactivates
 * the object after the first piece's clip length. BreakShields raises OnShieldBreak, breaks each
 * piece into debris and deactivates the object at once.
 */
using UnityEngine;

public class PlayerShields : MonoBehaviour
{
    public event System.Action OnShieldBreak;
    public event System.Action OnShieldActivate;
    public event System.Action OnShieldClose;

    public PlayerShieldEffect[] _shields;
    public Vector3 _offset;
    public Animation[] _randomStartAnims;

    private Transform _target;
    private Transform transform;
    private TimeDelay _tDelayClose;

    private void Awake()
    {
        transform = base.transform;
        _tDelayClose = TimerManager.AddTimerCallBack<TimeDelay>(() =>
        {
            gameObject.SetActive(false);
        }, gameObject);
    }

    public void PlayAnims(Transform target)
    {
        _target = target;
        // Stopping the close timer keeps a close started earlier from deactivating the object
        // after it is reused.
        _tDelayClose.StopDelay();

        // One random time, drawn from the first clip's length, is applied to every listed
        // animation so they stay in step.
        float random = Random.Range(0, _randomStartAnims[0].clip.length);

        for (int i = 0; i < _randomStartAnims.Length; i++)
        {
            _randomStartAnims[i][_randomStartAnims[i].clip.name].time = random;
        }

        PlayStartAnims(true);

        if (OnShieldActivate != null)
        {
            OnShieldActivate();
        }
    }

    public void CloseShields()
    {
        // Waits the first piece's clip length, which is how long the reverse animation runs.
        _tDelayClose.StartDelay(_shields[0].ClipLength);
        PlayStartAnims(false);

        if (OnShieldClose != null)
        {
            OnShieldClose();
        }
    }

    public void BreakShields()
    {
        if (OnShieldBreak != null)
        {
            OnShieldBreak();
        }

        for (int i = 0; i < _shields.Length; i++)
        {
            _shields[i].Break();
        }
        // Stopping the timer here keeps a close already in progress from firing later.
        _tDelayClose.StopDelay();
        gameObject.SetActive(false);
    }

    private void PlayStartAnims(bool forward)
    {
        for (int i = 0; i < _shields.Length; i++)
        {
            _shields[i].Open(forward);
        }
    }

    private void Update()
    {
        if (_target != null)
        {
            // Only position follows the target each frame; rotation is left as it is.
            transform.position = _target.position + _offset;
        }
    }
}
