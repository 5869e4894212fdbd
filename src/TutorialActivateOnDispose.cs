/*
 * Slides and grows a tutorial target into place, and when it is disposed, activates the next
 * targets and kills others. Start places it at a start point offset from its goal, optionally
 * measured from the camera edge on its own side, at a reduced scale. Each frame, Update eases
 * position and scale toward the goal using the player timer started in OnEnable. When the timer
 * completes, both values snap to their exact final state.
 */
using UnityEngine;

public class TutorialActivateOnDispose : MonoBehaviour
{
    public bool _needsCamOffset = true;
    public Vector2 _posOffsetRelativeToCam;
    public Hitable_Obj[] _targets;
    public Hitable_Obj[] _disableOnDispose;
	
    TimeDelayPlayer _tdGotoPos;
    Vector3 _targetPos;
    Vector3 _startPos;

    Vector3 _initScale;
    public float _startScaleSize = 0.25f;

    Transform transform;
	// Use this for initialization
	void Awake () 
    {
        transform = base.transform;
        _initScale = transform.localScale;
        _tdGotoPos = TimerManager.AddTimerCallBack<TimeDelayPlayer>(TDComplete, gameObject);
        GetComponent<Hitable_Obj>().OnObjectDisposed += OnObjDisposed;
	}

    void OnDestroy()
    {
        GetComponent<Hitable_Obj>().OnObjectDisposed -= OnObjDisposed;
    }

    void OnEnable()
    {
        // OnEnable runs before Start on the first activation, so the timer is already running when
        // Start sets the positions.
        _tdGotoPos.StartDelay(0.33f);
    }

    void Start()
    {
        _targetPos = new Vector3(transform.position.x + _posOffsetRelativeToCam.x, transform.position.y, transform.position.z);
        // The start point takes the opposite x offset and lies lower by the y offset, so the
        // object moves in sideways and upward; the target keeps the original y.
        _startPos = new Vector3(transform.position.x - _posOffsetRelativeToCam.x, transform.position.y - _posOffsetRelativeToCam.y, transform.position.z);
        if (_needsCamOffset)
        {
            // Objects right of x 0 anchor to the right camera edge and the rest to the left; with
            // MaxX 8 and an offset x of -2, the target x is 6 and the start x is 10.
            float xPos = transform.position.x > 0 ? GameCamera.Instance.MaxX : GameCamera.Instance.MinX;
            _targetPos.x = xPos + _posOffsetRelativeToCam.x;
            _startPos.x = xPos - _posOffsetRelativeToCam.x;
        }


        transform.position = _startPos;
        transform.localScale = _initScale * _startScaleSize;
        
    }

    void Update()
    {
        // The eased timer value is the blend factor for both the position and the scale lerp
        // below.
        float timer = EaseFunctions.EaseQuad(_tdGotoPos.g_timer, _tdGotoPos.g_initTime, EaseType.EaseOut);

        transform.position = Vector3.Lerp(_startPos, _targetPos, timer);
        transform.localScale = Vector3.Lerp(_initScale * _startScaleSize, _initScale, timer);
    }

    void TDComplete()
    {
        transform.position = _targetPos;
        transform.localScale = _initScale;
    }

    void OnObjDisposed()
    {
        // Each follow-up target is switched on and has its hit state reset.
        for (int s = 0; s < _targets.Length; s++)
        {
            _targets[s].gameObject.SetActive(true);
            _targets[s].ResetHitable();
        }

        for (int s = 0; s < _disableOnDispose.Length; s++)
        {
            _disableOnDispose[s].Kill(false);
        }
    }
}
