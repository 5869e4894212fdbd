/*
 * Animates a revive. When the player revives, the root is lifted and turned toward its earlier
 * pose, held in the air, and then each child rigidbody is eased back to the local pose it had when
 * the player was disposed; after that, health is restored. Three chained timers step _state
 * through Lifting, Hovering and Returning, and Update interpolates during the lifting and
 * returning phases. OnPlayerDisposed must run before OnRevive, because it records the root pose
 * and the per-body poses that the return phase moves toward. The component is disabled except
 * between OnRevive and the end of the return.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerBehaviour))]
public class PlayerRevive : MonoBehaviour
{
    public Rigidbody _root;
    public VFX _vfxAura;
    public VFX _vfxAuraReturn;
    /// <summary>
    /// Passed to _player.SetHealth when the return phase ends.
    /// </summary>
    public float _healthPercentRecover = 0.1f;
    public float _liftHeight = 1.0f;
    public float _liftTime = 1.0f;
    public float _hoverTime = 2.0f;
    public float _returnTime = 2.0f;

    private PlayerBehaviour _player;

    private TimeDelayPlayer _tDelayLift;
    private TimeDelayPlayer _tDelayHover;
    private TimeDelayPlayer _tDelayReturn;
    private ResurrectState _state;

    private Vector3 _initPos;
    private Quaternion _initRot;
    private Vector3 _startLiftPos;
    private Quaternion _startLiftRot;
    /// <summary>
    /// Slot 0 of each pose array holds the poses captured at disposal. Slot 1 holds the poses at
    /// the end of hovering. The return phase lerps from slot 1 to slot 0.
    /// </summary>
    private Rigidbody[] _rigidBodies;
    private Vector3[][] _posRBodies;
    private Quaternion[][] _rotRBodies;

    private void Awake()
    {
        _player = GetComponent<PlayerBehaviour>();
        _player.OnRevive += OnRevive;
        _player.OnObjectDisposed += OnPlayerDisposed;
        _rigidBodies = GetComponentsInChildren<Rigidbody>();
        _posRBodies = new Vector3[2][];
        _rotRBodies = new Quaternion[2][];

        for (int i = 0; i < 2; i++)
        {
            _posRBodies[i] = new Vector3[_rigidBodies.Length];
            _rotRBodies[i] = new Quaternion[_rigidBodies.Length];
        }

        // Keeps Update from running until OnRevive enables it.
        enabled = false;

        _tDelayLift = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() =>
        {
            _tDelayHover.StartDelay(_hoverTime);
            _state = ResurrectState.Hovering;
        }, gameObject);

        // At the end of hovering, the return aura is parented to the root so that it follows it.
        // The return timer starts, each body is made kinematic so physics no longer moves it, and
        // each current local pose is stored as the start of the lerp.
        _tDelayHover = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() =>
        {
            VFX vfx = ParticleFactory.CreateParticle(_vfxAuraReturn, _root.position);
            vfx.transform.parent = _root.transform;

            _tDelayReturn.StartDelay(_returnTime);

            for (int i = 0; i < _rigidBodies.Length; i++)
            {
                _rigidBodies[i].isKinematic = true;
                _posRBodies[1][i] = _rigidBodies[i].transform.localPosition;
                _rotRBodies[1][i] = _rigidBodies[i].transform.localRotation;
            }
            _state = ResurrectState.Returning;
        }, gameObject);

        // Snaps the root to the disposal pose, makes the player hitable again, restores health and
        // turns Update off.
        _tDelayReturn = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() =>
        {
            _root.position = _initPos;
            _root.rotation = _initRot;
            _player.ResetHitable();
            _player.SetHealth(_healthPercentRecover);
            enabled = false;
        }, gameObject);
    }

    private void OnDestroy()
    {
        if (_player != null)
        {
            _player.OnObjectDisposed -= OnPlayerDisposed;
            _player.OnRevive -= OnRevive;
        }
    }

    private void Update()
    {
        if (_state == ResurrectState.Lifting)
        {
            // The lift target keeps the disposal x and z but uses _liftHeight as an absolute y. At
            // a g_percentComplete of 0.5, the root is halfway from where it revived toward that
            // point.
            _root.position = Vector3.Lerp(_startLiftPos, new Vector3(_initPos.x, _liftHeight, _initPos.z), _tDelayLift.g_percentComplete);
            _root.rotation = Quaternion.Slerp(_startLiftRot, _initRot, _tDelayLift.g_percentComplete);
        }
        else if (_state == ResurrectState.Returning)
        {
            for (int i = 0; i < _rigidBodies.Length; i++)
            {
                _rigidBodies[i].transform.localPosition = Vector3.Lerp(_posRBodies[1][i], _posRBodies[0][i], _tDelayReturn.g_percentComplete);
                _rigidBodies[i].transform.localRotation = Quaternion.Lerp(_rotRBodies[1][i], _rotRBodies[0][i], _tDelayReturn.g_percentComplete);
            }
        }
    }

    private void OnPlayerDisposed()
    {
        // Recorded at disposal: the pose the revive returns to.
        _initPos = _root.position;
        _initRot = _root.rotation;

        for (int i = 0; i < _rigidBodies.Length; i++)
        {
            _posRBodies[0][i] = _rigidBodies[i].transform.localPosition;
            _rotRBodies[0][i] = _rigidBodies[i].transform.localRotation;
        }
    }

    private void OnRevive()
    {
        _startLiftPos = _root.position;
        _startLiftRot = _root.rotation;
        _state = ResurrectState.Lifting;
        _tDelayLift.StartDelay(_liftTime);
        // A kinematic root is moved only by the positions Update sets, not by physics.
        _root.isKinematic = true;
        // Places the aura on the ground (y 0) below the player's center, 2 units toward -z, turned
        // 90 degrees about x.
        ParticleFactory.CreateParticle(_vfxAura, new Vector3(_player.ObjectCenter.x, 0, _player.ObjectCenter.z - 2) , 1, Quaternion.Euler(Vector3.right * 90));
        enabled = true;
    }

    private enum ResurrectState
    {
        Lifting,
        Hovering,
        Returning
    }
}
