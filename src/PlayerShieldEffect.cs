/*
 * Controls one shield piece. Open plays its single clip forward from the start or backward from
 * the end, and Break takes a debris object from the factory, gives it the piece's pose and
 * launches it. PlayerShields calls both methods on each of its pieces.
 */
using CustomMidevik;
using UnityEngine;

public class PlayerShieldEffect : MonoBehaviour
{
    public FlyingDebris _debris;
    public Animation _anim;
    public Vector3 _launchDir;
    public MinMaxFloatValue _launchForce;

    private float _clipLength;

    private void Awake()
    {
        _clipLength = _anim.clip.length;
    }

    public void Open(bool open)
    {
        string clipName = _anim.clip.name;
        // A speed of -1, starting from the clip length, plays the opening animation in reverse,
        // which closes the piece.
        _anim[clipName].speed = open ? 1 : -1;
        _anim[clipName].time = open ? 0 : _clipLength;
        _anim.Play();
    }

    public void Break()
    {
        FlyingDebris flyingDebris = GameObjectFactory.GetObjectInstance(_debris.gameObject).GetComponent<FlyingDebris>();
        flyingDebris.transform.position = transform.position;
        flyingDebris.transform.rotation = transform.rotation;
        // The launch vector is _launchDir scaled by a random force and then rotated into the
        // piece's own orientation.
        flyingDebris.Launch(transform.rotation * (_launchDir * _launchForce.RandomValue));
    }

    public float ClipLength
    {
        get { return _clipLength; }
    }
}
