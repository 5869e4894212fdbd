/*
 * Treats every ParticleSystem under this object as one effect that can be played, scaled, paused
 * and reported as complete. Awake records each system's starting size and speed multipliers, the
 * longest duration, and whether any system loops. Play clears and restarts the systems.
 * Non-looping effects start the check timer right away; looping ones start it only after
 * StopEmission. CheckComplete reschedules itself while non-looping particles are alive; otherwise
 * it raises OnVFXComplete and deactivates the object. Scaling goes through the OnScale event, so
 * attached modules scale together with the particles.
 */
using UnityEngine;

public class VFX : MonoBehaviour {
	public bool _scaleTransform;
	public bool _canPause = true;

	public event System.Action OnVFXComplete;
	public event System.Action<float> OnScale;
	public event System.Action<ParticleSystemShapeType> OnShape;
	public event System.Action OnPreWarmEvent;

	private ParticleSystem[] _pController;
	private float[] _initScales;
	private float[] _initSpeeds;
	private Vector3 _initScaleTransform;
	private TimeDelayPlayer _tdCheckActive;
	
	private bool _hasLoopParticles;
	private bool _isActive;
	private bool _emissionStopped;
	private float _longestLifetime;
	private Transform _transform;
	
	public Transform Transform_ { get { return _transform; } }

	//-------------------
	// MonoBehaviour
	//-------------------
	private void Awake() {
		_transform = GetComponent<Transform>();

		// ScaleParticles stays subscribed from Awake until OnDestroy, so Scale can raise OnScale
		// without a null check; the base transform scale is captured only when _scaleTransform is
		// set.
		OnScale += ScaleParticles;
		if ( _scaleTransform ) {
			_initScaleTransform = transform.localScale;
			OnScale += ScaleTransform;
		}

		_tdCheckActive = TimerManager.AddTimerCallBack<TimeDelayPlayer>( CheckComplete, gameObject );
		_pController = GetComponentsInChildren<ParticleSystem>();

		// get all original scales and lifetimes
		int count = _pController.Length;
		_initScales = new float[count];
		_initSpeeds = new float[count];
		for( int i = 0; i < count; i++ ) {
			ParticleSystem.MainModule pmi = _pController[i].main;
			
			_initScales[i] = pmi.startSizeMultiplier;
			_initSpeeds[i] = pmi.startSpeedMultiplier;
			
			// The longest duration, not particle lifetime, sets the check interval; systems of 1 s
			// and 2.5 s give 2.5 s.
			if ( _longestLifetime < pmi.duration ) {
				_longestLifetime = pmi.duration;
			}
		}
		
		// check for looping particles
		for( int i = 0; i < count; i++ ) {
			if ( _pController[i].main.loop ) {
				_hasLoopParticles = true;
				break;
			}
		}

		if (_canPause) {
			GameDelta.OnPaused += OnGamePaused ;
		}
		Messenger<Levels>.AddListener(Messages.LEVEL_PRELOAD, OnLevelLoad);
	}

	private void OnDestroy() {
		OnScale -= ScaleParticles;
		if ( _scaleTransform ) {
			OnScale -= ScaleTransform;
		}
		if (_canPause) {
			GameDelta.OnPaused -= OnGamePaused ;
		}
		Messenger<Levels>.RemoveListener(Messages.LEVEL_PRELOAD, OnLevelLoad);
	}
	private void OnLevelLoad(Levels level) {
		// An active effect raises completion and stops its timer before deactivating, so
		// CheckComplete does not fire afterwards for this play.
		if (_isActive) {
			// disable callback
			if ( OnVFXComplete != null ) {
				OnVFXComplete();
			}
			
			// disable
			_tdCheckActive.StopDelay();
			gameObject.SetActive( false );
		}
		_isActive = false;
	}

	private void OnGamePaused(bool pause) {
		if (_isActive) {
			// dont bother to pause if just about to disable
			if (!_tdCheckActive.g_isRunning || !_hasLoopParticles) {
				if (pause) {
					for( int i = 0; i < _pController.Length; i++ ) {
						_pController[i].Pause();
					}
				} else {
					for( int i = 0; i < _pController.Length; i++ ) {
						// Play resumes the paused particles; emission stopped before the pause stays off.
						_pController[i].Play();
						if (_emissionStopped) {
							_pController[i].Stop();
						}
					}
				}
			}
		}
	}
	
	//-------------------
	// Public
	//-------------------
	public void Play() {
		_isActive = true;
		_emissionStopped = false;
		// Systems are cleared before the prewarm listeners run and played afterwards, so whatever
		// the listeners set applies to a fresh start.
		if( OnPreWarmEvent != null ) {
			for (int i = 0; i < _pController.Length; i++) {
				_pController[i].Clear();
			}

			OnPreWarmEvent();

			for (int i = 0; i < _pController.Length; i++) {
				_pController[i].Play();
			}
		} else {
			for (int i = 0; i < _pController.Length; i++) {
				_pController[i].Clear();
				_pController[i].Play();
			}
		}

		// Non-looping effects can end on their own, so the check starts now; looping ones wait for
		// StopEmission.
		if ( !_hasLoopParticles ) {
			_tdCheckActive.StartDelay(_longestLifetime);
		}
	}

	public void Play( Vector3 pos, Quaternion rot, float scale ) {
		Scale(scale);
		// Unparenting keeps the effect at pos in world space instead of following its former
		// parent.
		_transform.parent = null;
		_transform.position = pos;
		_transform.rotation = rot;
		Play();
	}

	public void StopEmission() {
		if (_isActive) {
			_emissionStopped = true;
			for( int i = 0; i < _pController.Length; i++ ) {
				_pController[i].Stop();
			}

			if( _hasLoopParticles ) {
				_tdCheckActive.StartDelay(_longestLifetime);
			}
		}
	}

	public void Scale( float scale ) {
		OnScale(scale);
	}
	
	public void ChangeShape( ParticleSystemShapeType ps ) {
		if (OnShape != null) {
			OnShape(ps);
		}
	}
	
	//-------------------
	// Private
	//-------------------
	private void ScaleParticles( float scale ) {
		for( int i = 0; i < _pController.Length; i++ ) {
			ParticleSystem.MainModule pmi = _pController[i].main;
			pmi.startSizeMultiplier = _initScales[i]*scale;
			pmi.startSpeedMultiplier = _initSpeeds[i]*scale;
		}
	}

	private void ScaleTransform( float scale ) {
		_transform.localScale = _initScaleTransform*scale;
	}
	
	private void CheckComplete() {
		// A looping effect completes at its first check after StopEmission without testing
		// IsAlive; a non-looping one waits in steps of the longest duration until no system is
		// alive.
		if ( !_hasLoopParticles && !ParticlesFinished() ) {
			_tdCheckActive.StartDelay( _longestLifetime );
		} else {
			if ( OnVFXComplete != null ) {
				OnVFXComplete();
			}
			_isActive = false;
			gameObject.SetActive( false );
		}
	}

	private bool ParticlesFinished() {
		for( int i = 0; i < _pController.Length; i++ ) {
			if ( _pController[i].IsAlive() ) {
				return false;
			}
		}

		return true;
	}
}
