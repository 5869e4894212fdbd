/*
 * Shows a swept box cast as one shared cube, created on the first call with its collider off. The
 * cube is placed midway along the sweep and aimed along dir, with its y axis toward p2. For
 * example, radius 0.5, points 2 apart and distance 4 give a scale of 1 × 3 × 5.
 */
using UnityEngine;

public class VisualizeRaycast
{
    public float range = 10;
    static Transform shape;

    public static void RenderVolume(Vector3 p1, Vector3 p2, float radius, Vector3 dir, float distance, Material mat)
    {
        // The material is set only when the cube is created, so later mat arguments have no effect
        // on it.
        if (!shape)
        {
            shape = GameObject.CreatePrimitive(PrimitiveType.Cube).transform;
            shape.GetComponent<Collider>().enabled = false;
            shape.GetComponent<Renderer>().material = mat;
        }

        Vector3 s;
        float d = 2 * radius;
        s.x = d; ;
        s.y = Vector3.Distance(p2, p1) + d;
        s.z = distance + d;
        shape.localScale = s;

        shape.position = (p1 + p2 + dir.normalized * distance) / 2;
        shape.rotation = Quaternion.LookRotation(dir, p2 - p1);

        shape.GetComponent<Renderer>().enabled = true;
    }
}
