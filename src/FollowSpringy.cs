/*
 * Moves this object after a target as a damped spring in world space. The object detaches from its
 * parent on Awake, and each LateUpdate it runs a chain of velocity delegates and integrates
 * position with GameDelta's player delta time, so it freezes while paused. AddForce adds a
 * temporary push that fades out over a timer, and the pause event zeroes velocity.
 */
using UnityEngine;

public class FollowSpringy : MonoBehaviour
{
    public Transform _target;

    public Vector3 _offset, _offsetLocal;
    public float _damp = 0.95f;

    /// <summary>
    /// When false, the object switches itself off in Awake and snaps to the target immediately on
    /// each enable; when true, the snap waits for a zero-length timer.
    /// </summary>
    public bool _enabledelay;

    private Transform transform;
    private Vector3 _velocity;

    static readonly Vector3 V_ZERO = new Vector3(0, 0, 0);

    Vector3 _extraForce, _extraForceStart;
    bool _savePause;

    Vector3 _initScale;

    delegate void CalculateVelocityDelegate();
    /// <summary>
    /// Always holds NormalVelocity from Awake to OnDestroy, and holds ExtraVelocity only while a
    /// pushed force is fading.
    /// </summary>
    event CalculateVelocityDelegate TotalVelocity;

    TimeDelayPlayer _tdExtraForce;
    TimeDelay _tdInitPos;
    /// <summary>
    /// Guards against subscribing ExtraVelocity twice when AddForce is called again before the
    /// timer finishes.
    /// </summary>
    bool _tdRunning = false;

    private void Awake()
    {
        _tdInitPos = TimerManager.AddTimerCallBack<TimeDelay>(InitPos, gameObject);
        _tdExtraForce = TimerManager.AddTimerCallBack<TimeDelayPlayer>(TDComplete, gameObject);

        transform = base.transform;
        // Uses the world scale because the parent is dropped on the next line; Start writes it
        // back as localScale so the size looks the same once unparented.
        _initScale = transform.lossyScale;
        transform.parent = null;

        TotalVelocity += NormalVelocity;

        if (!_enabledelay)
            gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        TotalVelocity -= NormalVelocity;
    }

    private void OnEnable()
    {
        GameDelta.OnPaused += OnGamePaused;

        if (_enabledelay)
            _tdInitPos.StartDelay(0f);
        else
            InitPos();

        // Clears leftover motion so a re-enabled object doesn't carry the velocity it had when it
        // was disabled.
        _velocity = V_ZERO;
    }

    private void OnDisable()
    {
        GameDelta.OnPaused -= OnGamePaused;
    }

    // Use this for initialization
    void Start()
    {
        if (_enabledelay)
            _tdInitPos.StartDelay(0f);
        else
            InitPos();

        transform.localScale = _initScale;
    }

    public void AddForce(Vector3 force, float duration)
    {
        // The force is turned into world space by the current rotation and added to any force
        // still fading, and the sum becomes the new starting point for the fade.
        _extraForce += transform.rotation*force;
        _extraForceStart = _extraForce;

        if(!_tdRunning)
        {
            TotalVelocity += ExtraVelocity;
            _tdRunning = true;
        }

        // Restarts the timer, so a new push extends the fade to the new duration.
        _tdExtraForce.StartDelay(duration);
    }

    void InitPos()
    {
        transform.position = _target.position + _offset;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Invoked without a null check, which is fine because NormalVelocity is always subscribed
        // until OnDestroy.
        TotalVelocity();

        Vector3 pos = transform.position + _velocity * GameDelta.g_playerDTime;

        // Clamps the object so it never goes below the ground plane at y = 0.
        if (pos.y < 0f)
            pos.y = 0f;

        transform.position = pos;
    }

    void NormalVelocity()
    {
        // Adds the gap to the goal point (target position plus target-rotated local offset plus
        // world offset), then damps it; with _damp 0.95, a 1-unit gap and zero velocity give 0.95
        // units/s.
        _velocity += _target.position + (_target.rotation * _offsetLocal) - transform.position + _offset;
        _velocity *= _damp;
    }

    void ExtraVelocity()
    {
        // Eases the push from its starting value down to zero as the timer runs, and adds what is
        // left to the velocity each frame.
        _extraForce = Vector3.Lerp(_extraForceStart, V_ZERO, EaseFunctions.EaseQuad(_tdExtraForce.g_timer, _tdExtraForce.g_initTime, EaseType.EaseOut));
        _velocity += _extraForce;
    }

    void TDComplete()
    {
        _extraForce = V_ZERO;
        TotalVelocity -= ExtraVelocity;
        _tdRunning = false;
    }

    void OnGamePaused(bool pause)
    {
        if (pause)
            _velocity = V_ZERO;
    }

    public Vector3 Velocity
    {
        get { return _velocity; }
    }
}
