/*
 * Moves the player sideways from key input and aims the body at the cursor. PlayerControls, added
 * in Awake, calls the IControlListener methods, which fold left and right presses into _dir.
 * Update then feeds _dir to UpdateControls, which accelerates, decelerates and clamps the player
 * to the camera borders, and flips the facing when the cursor crosses the player. LateUpdate eases
 * the container's yaw while the turn timer runs and tilts the spine, head and arm toward the
 * cursor. All of this stops while _isEnabled is false: it is cleared on death, set on reset, and
 * starts false until the first reset.
 */
using UnityEngine;

public class PlayerController: MonoBehaviour, IControlListener
{
	public float _cursorDropSpeed = 1;	
	public float _borderOffset = 2;
	public float _acceleration = 0.25f,
	_decceleration 		= 0.4f,
	_maxSpeed 			= 5,
	_doubleTap 			= 0.5f,
	_turnTime 			= 	0.75f;
 	public float _spineTiltMax = 30, _spineTiltMin;
	public float _headTiltMax = 90, _headTiltMin = 34;
	public float _armTiltMax = 1000, _armTiltMin = -10;
	public Transform _spine, _head, _arm, _foreArm;
	
	public event System.Action OnUpdateMovement;
	public event System.Action<bool> OnShoot;
	public event System.Action OnSpellActivate;
	public event System.Action<bool> OnTurningEvent;
	
	private PlayerBehaviour _playerBehaviour;
	/// <summary>
	/// RunSpeed acts as a percentage bonus: a value of 20 turns an acceleration of 0.25 into
	/// 0.25*1.2 = 0.3.
	/// </summary>
	private float g_acceleration{get{ return _acceleration*(1+_playerBehaviour.g_totalAttributes.GetStat(StatType.RunSpeed).Value/100f);}}
	private float g_decceleration{get{ return _decceleration*(1+_playerBehaviour.g_totalAttributes.GetStat(StatType.RunSpeed).Value/100f);}}
	private float _moveSpeed, _initArmRotZ;
	private int _direction;
	private Vector2 _cursorPos;
	private int _leftKeyb, _rightKeyb;
	private int _dir;
	private PlayerMousePos _mousePos;
	private bool _isShooting;
	private float _startTurnRot;
	private int _targetTurnRot;
	private Transform transform, _transformContainer;
	private TimeDelayPlayer _tdTurn;
	private bool _isEnabled;

	private static readonly Vector3 FROM_ARM_ROT = new Vector3(0, 1, 1), TO_ARM_ROT = new Vector3(1, -0.5f, -1),
	V_ZERO=Vector3.zero;

	public bool IsShooting { get{return _isShooting;}}
	public float MoveSpeed {get { return _moveSpeed;} }
	public Vector3 Position {get { return _playerBehaviour.ObjectCenter;} }
	public PlayerMousePos MousePos {get{return _mousePos;}}
	/// <summary>
	/// The getter adds the camera's PosX to the stored value but the setter stores its input
	/// unchanged, so a value read back differs from the one written by the camera offset.
	/// </summary>
	public Vector2 CursorPos { get { return _cursorPos+new Vector2(GameCamera.Instance.PosX, 0);} set { _cursorPos = value;} }
	public int g_hAxis {get{ return _dir;}}

	private void Awake()
	{
		// When the timer completes it raises OnTurningEvent(false), which OnTurning uses to snap
		// the container to the final yaw.
		_tdTurn = TimerManager.AddTimerCallBack<TimeDelayPlayer>(()=>OnTurningEvent(false), gameObject);
		OnTurningEvent += OnTurning;
		transform = base.transform;
		_initArmRotZ = _arm.localEulerAngles.z;
		_playerBehaviour = GetComponent<PlayerBehaviour>();
		_transformContainer = _playerBehaviour.TransformContainer;
		
		_playerBehaviour.OnObjectDisposed += OnPlayerDeath;
		_playerBehaviour.OnObjectReset += OnObjectReset;
		
		PlayerControls p = gameObject.AddComponent<PlayerControls>();
		p.s_controlListener = this;

		// The initial facing follows which half of the screen the mouse is on: 90 degrees of yaw
		// for the right, 270 for the left.
		if(Input.mousePosition.x>Screen.width/2)
		{
			_mousePos = PlayerMousePos.Right;
			_transformContainer.eulerAngles = new Vector3(_transformContainer.eulerAngles.x, 90, _transformContainer.eulerAngles.z);
		}
		else
		{
			_mousePos = PlayerMousePos.Left;
			_transformContainer.eulerAngles = new Vector3(_transformContainer.eulerAngles.x, 270, _transformContainer.eulerAngles.z);
		}
		GameDelta.OnPaused += OnGamePaused;
		// OnGamePaused ignores its argument and calls StopMovement, so this call clears any
		// movement state at once.
		OnGamePaused(GameDelta.g_isPaused);
	}

	private void OnDestroy()
	{
		OnTurningEvent -= OnTurning;
		GameDelta.OnPaused -= OnGamePaused;
		_playerBehaviour.OnObjectDisposed -= OnPlayerDeath;
		_playerBehaviour.OnObjectReset -= OnObjectReset;
	}

	private void OnTurning(bool turning)
	{
		if(!turning)
		{
			_transformContainer.eulerAngles = new Vector3(_transformContainer.eulerAngles.x, _targetTurnRot, _transformContainer.eulerAngles.z);
		}
	}

	private void OnGamePaused(bool paused)
	{
		StopMovement();
	}

	private void LateUpdate()
	{
		if(_isEnabled)
		{
			PlayerRotations();
		}
	}

	private void Update()
	{
		if(_isEnabled)
		{
			UpdateControls(g_hAxis);
			// The player turns only when the cursor crosses its X position. The return in the
			// first branch skips the opposite check for this frame.
			if(_mousePos==PlayerMousePos.Left && CursorPos.x>transform.position.x)
			{
				_mousePos = PlayerMousePos.Right;
				SetTargetTurn(90);
				if(OnUpdateMovement!=null)
					OnUpdateMovement();
				return;
			}
			else if(_mousePos==PlayerMousePos.Right && CursorPos.x<transform.position.x)
			{
				_mousePos = PlayerMousePos.Left;
				SetTargetTurn(270);
				if(OnUpdateMovement!=null)
					OnUpdateMovement();
			}
		}
	}

	private void OnObjectReset()
	{
		StopMovement();
		_isEnabled = true;
		// Re-sends the shooting state recorded before the reset, so a fire input still held keeps
		// firing.
		ShootPress(_isShooting);
	}

	private void OnPlayerDeath()
	{
		_isEnabled = false;
	}

	private void StopMovement()
	{
		_leftKeyb = 0;
		_rightKeyb = 0;
		_direction = 0;
		_moveSpeed = 0;
		UpdateDir();
	}

	public void ShootPress(bool press)
	{
		// While paused, the press is dropped entirely, including _isShooting. While disabled, the
		// state is still recorded, so OnObjectReset can replay it.
		if(!GameDelta.g_isPaused)
		{
			if(_isEnabled)
			{
				PlayerRotations();
				if(OnUpdateMovement!=null)
					OnUpdateMovement();
				if(OnShoot!=null)
					OnShoot(press);
			}
			_isShooting = press;
		}
	}

	public void SpellPress(bool press)
	{
		if(!GameDelta.g_isPaused && press && _isEnabled)
		{
			if(OnSpellActivate!=null)
				OnSpellActivate();
		}
	}

	public void LeftPress(bool press)
	{
		_leftKeyb = press? -1:0;
		UpdateDir();
	}

	public void RightPress(bool press)
	{
		_rightKeyb = press? 1:0;
		UpdateDir();
	}

	public void DirPress(int dir)
	{
		_leftKeyb = dir;
		UpdateDir();
	}

	public void PausePress(bool press)
	{
		// The pause toggles only while the player is alive, and the press value is not read.
		if(_playerBehaviour.g_isAlive)
			GameDelta.TogglePause();
	}

	private void SetTargetTurn(int targetRot)
	{
		_targetTurnRot = targetRot;
		// Records the current yaw as the start of the lerp, which PlayerRotations interpolates
		// toward the target over _turnTime.
		_startTurnRot = _transformContainer.eulerAngles.y;
		_tdTurn.StartDelay(_turnTime);
		OnTurningEvent(true);
	}

	private void PlayerRotations()
	{
		if(_tdTurn.g_isRunning)
		{
			// Eases between the start and target yaw with an in-out quad curve driven by the
			// timer's progress.
			_transformContainer.eulerAngles = new Vector3(_transformContainer.eulerAngles.x, Mathf.Lerp(_startTurnRot, _targetTurnRot, EaseFunctions.EaseQuad(_tdTurn.g_timer, _tdTurn.g_initTime, EaseType.EaseInOut)), _transformContainer.eulerAngles.z);
		}
		RotateBodyPart(_spine, _spineTiltMax, _spineTiltMin, V_ZERO);
		// The head and arm subtract the spine's local angles so the spine's tilt is not added on
		// top of their own.
		RotateBodyPart(_head, _headTiltMax, _headTiltMin, _spine.localEulerAngles);
		RotateArm(_arm, _armTiltMax, _armTiltMin, _spine.localEulerAngles);
		_foreArm.rotation = Quaternion.LookRotation((CursorPos-(Vector2)_foreArm.position))*Quaternion.FromToRotation(FROM_ARM_ROT, TO_ARM_ROT);
	}

	private void RotateBodyPart(Transform part, float maxTilt, float minTilt, Vector3 offset)
	{
		// Taking the absolute horizontal distance gives the same angle on either side. A part 1
		// unit above the cursor and 1 unit across from it gives 45 degrees before clamping.
		float rot = Mathf.Atan2(part.position.y - CursorPos.y, Mathf.Abs(part.position.x - CursorPos.x));
		rot *= Mathf.Rad2Deg;
		if(rot>maxTilt)
		{
			rot = maxTilt;
		}
		else if(rot <minTilt)
		{
			rot = minTilt;
		}
		// Half the clamped tilt goes to Y and the full tilt, negated, goes to Z.
		part.localEulerAngles = new Vector3(0, rot/2, -rot)-offset;
	}

	private void RotateArm(Transform part, float maxTilt, float minTilt, Vector3 offset)
	{
		// The Atan2 arguments are swapped compared with RotateBodyPart, so the angle is measured
		// from vertical: 0 with the cursor straight below, 90 with it level.
		float rot = Mathf.Atan2(Mathf.Abs(part.position.x - CursorPos.x), part.position.y - CursorPos.y);
		rot *= Mathf.Rad2Deg;
		if(rot>maxTilt)
		{
			rot = maxTilt;
		}
		else if(rot <minTilt)
		{
			rot = minTilt;
		}
		part.localEulerAngles = new Vector3(34.064f, -64.1877f, _initArmRotZ-rot);
	}

	private void UpdateControls(int dir)
	{
		if(dir!=0)
		{
			_direction = dir;
			// Speed builds toward the held direction and is clamped to plus or minus _maxSpeed.
			_moveSpeed+=g_acceleration*dir*GameDelta.g_playerDTime;
			if(_moveSpeed>_maxSpeed)
			{
				_moveSpeed = _maxSpeed;
			}
			else if(_moveSpeed<-_maxSpeed)
			{
				_moveSpeed = -_maxSpeed;
			}
		}
		else if(_moveSpeed!=0)
		{
			// With no input, speed decays against the last held direction. Once it crosses zero it
			// is set to 0 and listeners are told. For example, speed 0.3 with _direction 1 and a
			// decay of 0.4 gives -0.1, which becomes 0.
			_moveSpeed-=g_decceleration*_direction*GameDelta.g_playerDTime;
			if((_moveSpeed>0 && _direction<0)||(_moveSpeed<0 && _direction>0))
			{
				_moveSpeed = 0;
				if(OnUpdateMovement!=null)
					OnUpdateMovement();
			}
		}
		// The RunSpeed bonus scales the displacement as well as the acceleration and deceleration.
		Vector3 distance = new Vector3(_moveSpeed*(1f+_playerBehaviour.g_totalAttributes.GetStat(StatType.RunSpeed).Value/100f), 0, 0)*GameDelta.g_playerDTime;
		transform.position = BorderAdjust(transform.position+distance);
	}
	
	private Vector3 BorderAdjust(Vector3 newDist)
	{
		// Clamps X into the camera bounds inset by _borderOffset, and zeroes the speed on contact
		// so movement does not keep building against the edge.
		if(newDist.x<GameCamera.Instance.MinX+_borderOffset)
		{
			newDist.x = GameCamera.Instance.MinX+_borderOffset;
			_moveSpeed=0;
		}
		else if(newDist.x>GameCamera.Instance.MaxX-_borderOffset)
		{
			newDist.x = GameCamera.Instance.MaxX-_borderOffset;
			_moveSpeed=0;
		}
		return newDist;
	}
	
	private void UpdateDir()
	{
		// Left contributes -1 and right +1, so holding both cancels to 0.
		_dir = _leftKeyb+_rightKeyb;
		if(OnUpdateMovement!=null)
			OnUpdateMovement();
	}
}
