/*
 * Plays a random footstep clip when its trigger collider touches something, with volume scaled by
 * the controller's speed over its max speed. A short timer enables the collider after start. The
 * first contact only arms the sound, and the player's death stops all further playback.
 */
using UnityEngine;

public class Footstep : MonoBehaviour {

    public AudioClip[] _audio;
    public PlayerController _controller;
    public float _pitchOffset = .5f;
    public float _initPitch = 1f;
    public float _vol = .15f;

    TimeDelay _enableColliderDelay;
    bool _enabled = false;
    bool _playerAlive = true;

    void Awake()
    {
        _enableColliderDelay = TimerManager.AddTimerCallBack<TimeDelay>(OnPlayerStart, gameObject);
        _enableColliderDelay.StartDelay(.01f);
        Messenger.AddListener(Messages.PLAYER_DEATH, OnDispose);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener(Messages.PLAYER_DEATH, OnDispose);
    }

    void OnDispose()
    {
        _playerAlive = false;
        _enabled = false;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (_playerAlive)
        {
            if (_enabled)
            {
                // The speed ratio is taken as an absolute value, so moving either way at max speed
                // gives the full _vol.
                SoundManager.PlaySound(_audio[Random.Range(0, _audio.Length)], _pitchOffset, _initPitch, _vol * Mathf.Abs(_controller.MoveSpeed / _controller._maxSpeed));
            }
            else
            {
                _enabled = true;
            }
        }
    }

    void OnPlayerStart()
    {
        GetComponent<Collider2D>().enabled = true;
    }
}
