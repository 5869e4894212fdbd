/*
 * Shakes this object's local position with Perlin noise for a requested duration, speed and
 * magnitude, then returns it to the position recorded in Start. Awake subscribes OnScreenShake to
 * either the primary or the secondary shake message, depending on _mainShake. Awake then disables
 * the component, so Update only runs while a shake is active. A new request is merged with
 * whatever remains of the current shake.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
	private Vector3 _initPos;
	private float _timer;
	private float _randomStart;
	private float _duration;
	private float _speed;
	private float _magnitude;
	private float _percentComplete;
	private Transform transform;
	public bool _mainShake = true;

	void Awake(){
		transform = base.transform;
		if(_mainShake){
			Messenger<float, float, float>.AddListener(Messages.SHAKE_SCREEN, OnScreenShake);
		}else{
			Messenger<float, float, float>.AddListener(Messages.SHAKE_SCREEN_SECONDARY, OnScreenShake);
		}
		enabled = false;
	}

	void OnDestroy(){
		if(_mainShake){
			Messenger<float, float, float>.RemoveListener(Messages.SHAKE_SCREEN, OnScreenShake);
		}else{
			Messenger<float, float, float>.RemoveListener(Messages.SHAKE_SCREEN_SECONDARY, OnScreenShake);
		}
	}

	void Start () {
		_initPos = transform.localPosition;
	}
	
	void OnScreenShake(float duration, float speed, float magnitude){
		// A request is accepted only when it is stronger than what remains of the current shake,
		// or when no shake is running. The remainder is magnitude × (1 − percent). For example,
		// magnitude 2 at 50% leaves 1, so a new request of 1.5 becomes 2.5.
		if(magnitude > (_magnitude * (1f-_percentComplete)) || !enabled){
			_magnitude = magnitude + (_magnitude * (1f-_percentComplete));
            _duration = duration + (_duration * (1f - _percentComplete));
			_speed = speed + (_speed * (1f - _percentComplete));
			_timer = 0f;
			_randomStart = Random.Range(-1000.0f, 1000.0f);	
			enabled = true;
		}
	}
	
	void Update () {
		_timer += Time.deltaTime;
		if(_timer < _duration){
            _percentComplete = _timer / _duration;
            // The strength factor stays at 1 until two thirds of the duration have passed, then
            // falls linearly to 0. For example, at 0.8 the clamp gives 0.2, so the factor is 0.8.
            float completeCalc = 1f - Mathf.Clamp((1.5f * _percentComplete) - 1, 0, 1);
            float speedCalc = _randomStart + _speed * _percentComplete;
            // Two noise samples are taken along separate axes and mapped from 0..1 to −1..1. The
            // random start gives each shake a different path.
            float xChange = (Mathf.PerlinNoise(speedCalc, 0f) * 2f) - 1f;
            float yChange = (Mathf.PerlinNoise(0f, speedCalc) * 2f) - 1f;
            xChange *= _magnitude * completeCalc;
            yChange *= _magnitude * completeCalc;

            transform.localPosition = new Vector3(xChange, yChange) + _initPos;
		}else{
            // Setting the percent to 1 zeroes the carry-over terms for the next request.
            _percentComplete = 1f;
			transform.localPosition = _initPos;
			enabled = false;
		}
	}
}
