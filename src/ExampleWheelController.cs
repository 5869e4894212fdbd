/*
 * Spins a Rigidbody wheel around its local x axis from the up and down arrow keys. It also feeds
 * the wheel's spin rate into a material float on an optional renderer.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    Rigidbody m_Rigidbody;

    public float acceleration;
    public Renderer motionVectorRenderer;

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raises the spin cap to 100 rad/s so held keys can keep accelerating the wheel well past
        // Unity's low default limit.
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update()
    {
        // Up arrow wins when both keys are held; ForceMode.Acceleration makes the torque ignore
        // the body's mass.
        if (Input.GetKey(KeyCode.UpArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        else if (Input.GetKey(KeyCode.DownArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);

        // Scales spin into a small signed value, e.g. angularVelocity.x of -10 gives 0.1; the
        // clamp below saturates it from 25 rad/s upward.
        var amount = -m_Rigidbody.angularVelocity.x / 100f;

        if (motionVectorRenderer)
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(amount, -0.25f, 0.25f));
    }
}
