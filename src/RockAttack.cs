/*
 * Drives a rock that rises out of the ground, stays up, and sinks back, as a timer-driven state
 * machine. Spawn places it at the far depth, starts the underground delay, plays a spawning effect
 * and broadcasts a secondary screen shake. Each time the TimeDelayPlayer finishes, TDComplete
 * moves it on from Underground to Rising, Risen and Lowering, and deactivates the object once
 * lowering ends. FixedUpdate moves the rigidbody between the heights for the current phase
 * according to the timer, jittering x around the start position. Events fire at raise start, rise,
 * rise complete and lowering, for the sound and damage components.
 */
using UnityEngine;

public class RockAttack : MonoBehaviour {

    /// <summary>
    /// Phases in the order TDComplete steps through them; only the end of Lowering deactivates the
    /// object.
    /// </summary>
    private enum RockAttackStatus { Underground, Rising, Risen, Lowering}

    public System.Action RockRaiseStartEvent;
    public System.Action RockRaiseEvent;
    public System.Action RockRaiseCompleteEvent;
    public System.Action RockLowerEvent;
    public VFX           _vfxSpawning;
    public float         _underGroundTime;
    public float         _riseTime;
    public float         _stayTime;
    public float         _lowerTime;
    public Vector3       _camShakeRising;
    public Vector3       _camShake;
    public float         _vfxScale = 1f;
    public float         _shakeStrength = 0.075f;

    public float         _startHeight;
    public float         _undergroundRiseHeight;
    public float         _targetHeight;
    /// <summary>
    /// The rock's depth is the far clip plane plus this value, so a far plane of 100 places it at z
    /// 94.
    /// </summary>
    private const int    BACK_OFFSET = -6;

    private Rigidbody2D  _rigidbody;
    private TimeDelayPlayer _timeDelay;
    private RockAttackStatus _status;
    private float        _startPos;

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
        _timeDelay = TimerManager.AddTimerCallBack<TimeDelayPlayer>(TDComplete, gameObject);

        // Stays disabled until Spawn sets a start position, so FixedUpdate moves nothing before
        // then.
        enabled = false;
    }

    private void FixedUpdate()
    {
        if (!GameDelta.g_isPaused)
        {
            // Each physics step jitters x by up to _shakeStrength around the start position, 0.075
            // by default.
            float x = _startPos + Random.Range(-_shakeStrength, _shakeStrength);

            // Risen has no case, so the body holds the position TDComplete snapped it to, with no
            // jitter.
            switch (_status)
            {
                case RockAttackStatus.Underground:
                    // Underground moves linearly with timer progress; Rising and Lowering use an
                    // exponential ease-in.
                    _rigidbody.MovePosition(Vector2.Lerp(new Vector2(x, _startHeight), new Vector2(x, _undergroundRiseHeight), _timeDelay.g_percentComplete));
                    break;
                case RockAttackStatus.Rising:
                    _rigidbody.MovePosition(Vector2.Lerp(new Vector2(x, _undergroundRiseHeight), new Vector2(x, _targetHeight), EaseFunctions.EaseExp(_timeDelay.g_timer, _timeDelay.g_initTime, EaseType.EaseIn)));
                    break;
                case RockAttackStatus.Lowering:
                    _rigidbody.MovePosition(Vector2.Lerp(new Vector2(x, _targetHeight), new Vector2(x, _startHeight), EaseFunctions.EaseExp(_timeDelay.g_timer, _timeDelay.g_initTime, EaseType.EaseIn)));
                    break;
            }
        }

    }

    public void Spawn(float pos)
    {
        float zPos = GameCamera.Instance.FarClipPlane + BACK_OFFSET;
        _status = RockAttackStatus.Underground;

        _startPos = pos;
        Transform rockTransform = GetComponent<Transform>();
        rockTransform.position = new Vector3(_startPos, _startHeight, zPos);
        rockTransform.rotation = Quaternion.Euler(new Vector3(0, Random.Range(0f, 360f), 0));

        // Each finished delay calls TDComplete, which starts the next phase's delay.
        _timeDelay.StartDelay(_underGroundTime);

        GameObjectFactory.GetObjectInstance(_vfxSpawning.gameObject).GetComponent<VFX>().Play(new Vector3(pos, 0, zPos), Quaternion.identity, _vfxScale);

        enabled = true;
        gameObject.SetActive(true);

        if(RockRaiseStartEvent != null)
        {
            RockRaiseStartEvent();
        }

        Messenger<float, float, float>.Broadcast(Messages.SHAKE_SCREEN_SECONDARY, _camShakeRising.x, _camShakeRising.y, _camShakeRising.z);
    }

    private void TDComplete()
    {
        switch(_status)
        {
            case RockAttackStatus.Underground:
                _status = RockAttackStatus.Rising;
                _timeDelay.StartDelay(_riseTime);

                if(RockRaiseEvent != null)
                {
                    RockRaiseEvent();
                }

                break;
            case RockAttackStatus.Rising:
                // Snaps to the exact top position with no jitter, which the Risen phase then
                // holds.
                _rigidbody.MovePosition(new Vector2(_startPos, _targetHeight));
                _status = RockAttackStatus.Risen;
                _timeDelay.StartDelay(_stayTime);

                Messenger<float, float, float>.Broadcast(Messages.SHAKE_SCREEN, _camShake.x, _camShake.y, _camShake.z);

                if (RockRaiseCompleteEvent != null)
                {
                    RockRaiseCompleteEvent();
                }

                break;
            case RockAttackStatus.Risen:
                _status = RockAttackStatus.Lowering;
                _timeDelay.StartDelay(_lowerTime);

                if(RockLowerEvent != null)
                {
                    RockLowerEvent();
                }

                break;
            case RockAttackStatus.Lowering:
                // Ends the cycle; Spawn must be called again to reuse this rock.
                gameObject.SetActive(false);
                break;
        }
    }
}
