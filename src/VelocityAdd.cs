/*
 * Moves this object each frame by a stored velocity that decays over time; SetVelocity starts the
 * motion by enabling the component, and disabling it clears the velocity.
 */
using UnityEngine;

public class VelocityAdd : MonoBehaviour{
    Transform _transform;
    Vector3 _velocity;
    public float _velocityDamp = 1f;
    public float _amplify = 1f;

	void Awake(){
        _transform = GetComponent<Transform>();
	}
    void OnDisable()
    {
        _velocity = Vector3.zero;
        enabled = false;
    }

    public void SetVelocity(Vector3 v)
    {
        _velocity = v;
        enabled = true;
    }
	// Update is called once per frame
	void Update () {
        _transform.position += _velocity * _amplify * GameDelta.g_playerDTime;
        // The damping is applied once per frame rather than scaled by time, so a damp of 0.9
        // roughly halves the speed after seven frames.
        _velocity *= _velocityDamp;
	}
}
