/*
 * Emulates the 3D ForceMode options for Rigidbody2D by scaling the force passed to its plain
 * AddForce. Also computes a launch velocity that reaches a target in a given time under a constant
 * vertical acceleration.
 */
using UnityEngine;

/// <summary>
/// 2D version of Rigidbody force modes
/// </summary>
public static class Physics2DExtensions
{
    public static void AddForce(Rigidbody2D rb, Vector2 force, ForceMode mode = ForceMode.Force)
    {
        switch (mode)
        {
            case ForceMode.Force: rb.AddForce(force); break;
            // Dividing by fixedDeltaTime delivers the impulse over one physics step; for example,
            // impulse 2 with a step of 0.02 becomes force 100.
            case ForceMode.Impulse: rb.AddForce(force / Time.fixedDeltaTime); break;
            case ForceMode.Acceleration: rb.AddForce(force * rb.mass); break;
            case ForceMode.VelocityChange: rb.AddForce(force * rb.mass / Time.fixedDeltaTime); break;
        }
    }

    public static void AddForce(Rigidbody2D rb, float x, float y, ForceMode mode = ForceMode.Force)
    {
        AddForce(rb, new Vector2(x, y), mode);
    }

    public static Vector2 CalculateSpeed(Vector3 origin, Vector3 target, float timeToTarget, float dropSpeed)
    {
        Vector2 heading = target - origin;
        Vector2 dist = heading;
        dist.y = 0;
        float headingY = heading.y;
        float distX = Mathf.Abs(dist.x);

        // Solves y = vy0·t + ½·a·t² for vy0 with a = dropSpeed; for example, a rise of 2 in time 1
        // with dropSpeed -10 gives vy0 = 2 + 5 = 7.
        float vy0 = headingY / timeToTarget + 0.5f * -dropSpeed * timeToTarget;

        // Horizontal speed is |dx| divided by the time, applied in the direction of dx through the
        // normalised flat heading.
        float mag = distX / timeToTarget;
        Vector2 result = dist.normalized;
        result *= mag;

        result.y = vy0;
        return result;
    }
}
