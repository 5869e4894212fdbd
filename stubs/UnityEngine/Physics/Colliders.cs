// Stand-in for the Unity engine: 2D colliders (circle, box) with their world shapes, Collision2D,
// and the 3D Collider and BoxCollider.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Bounds bounds
        {
            get
            {
                Vector2 c = Center;
                Vector2 h = Half;
                return new Bounds(new Vector3(c.x, c.y, transform.position.z), new Vector3(h.x * 2f, h.y * 2f, 0f));
            }
        }

        internal Vector2 Center
        {
            get
            {
                Vector3 p = transform.position;
                Vector3 s = transform.lossyScale;
                return new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
            }
        }

        internal virtual float Radius { get { return 0f; } }

        internal virtual Vector2 Half { get { return new Vector2(Radius, Radius); } }

        internal Rigidbody2D Body { get { return GetComponentInParent<Rigidbody2D>(); } }

        internal Vector2 ClosestPoint(Vector2 p)
        {
            Vector2 c = Center;
            if (this is CircleCollider2D)
            {
                Vector2 d = p - c;
                float r = Radius;
                float m = d.magnitude;
                return m <= r ? p : c + d * (r / m);
            }
            Vector2 h = Half;
            return new Vector2(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y));
        }

        internal bool Overlaps(Collider2D other)
        {
            if (this is CircleCollider2D)
                return (other.ClosestPoint(Center) - Center).magnitude <= Radius;
            if (other is CircleCollider2D)
                return other.Overlaps(this);
            Vector2 a = Center, b = other.Center, ha = Half, hb = other.Half;
            return Mathf.Abs(a.x - b.x) <= ha.x + hb.x && Mathf.Abs(a.y - b.y) <= ha.y + hb.y;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float Radius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Abs(s.y));
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        /// <summary>
        /// The box stays axis-aligned whatever the transform's rotation, and the offset is not
        /// rotated either, while Unity's box collider turns with its transform.
        /// </summary>
        internal override Vector2 Half
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Mathf.Abs(size.x * s.x) * 0.5f, Mathf.Abs(size.y * s.y) * 0.5f);
            }
        }
    }

    /// <summary>
    /// Only the other collider is kept, and not publicly, whereas Unity's Collision2D exposes the
    /// collider, contact points and relative velocity.
    /// </summary>
    public class Collision2D
    {
        internal readonly Collider2D Other;

        internal Collision2D(Collider2D other)
        {
            Other = other;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }
}
