// Stand-in for the Unity engine: Physics2D queries computed over enabled circle and box colliders,
// the per-frame 2D step (bodies, trigger and collision messages), and the 3D Physics.Raycast.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics2D
    {
        private sealed class Contact
        {
            public Collider2D A;
            public Collider2D B;
            public bool Trigger;
            public GameObject[] TargetsA;
            public GameObject[] TargetsB;
        }

        private struct Hit
        {
            public float Distance;
            public int Order;
            public Collider2D Collider;
            public Vector2 Point;
        }

        public static Vector2 gravity = new Vector2(0f, -9.81f);
        private static readonly bool[,] _ignoredLayers = new bool[32, 32];

        /// <summary>The layer collision matrix: pairs of layers whose colliders never touch.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            _ignoredLayers[layer1, layer2] = _ignoredLayers[layer2, layer1] = ignore;
        }

        private static Dictionary<long, Contact> _contacts = new Dictionary<long, Contact>();

        public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask)
        {
            int count = 0;
            foreach (Collider2D c in Colliders(layerMask))
            {
                if (count >= results.Length)
                    break;
                if ((c.ClosestPoint(point) - point).magnitude <= radius)
                    results[count++] = c;
            }
            return count;
        }

        public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
        {
            List<Hit> hits = new List<Hit>();
            Vector2 dir = direction.magnitude > 1e-6f ? direction.normalized : Vector2.zero;
            foreach (Collider2D c in Colliders(layerMask))
            {
                float t;
                if (Cast(c, origin, radius, dir, out t) && t <= distance)
                    hits.Add(new Hit { Distance = t, Order = hits.Count, Collider = c, Point = c.ClosestPoint(origin + dir * t) });
            }
            hits.Sort((a, b) => a.Distance != b.Distance ? a.Distance.CompareTo(b.Distance) : a.Order.CompareTo(b.Order));
            int count = System.Math.Min(hits.Count, results.Length);
            for (int i = 0; i < count; i++)
                results[i] = new RaycastHit2D { collider = hits[i].Collider, point = hits[i].Point, distance = hits[i].Distance };
            return count;
        }

        public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
        {
            return CircleCastNonAlloc(origin, 0f, direction, results, distance, layerMask);
        }

        internal static void Simulate(float dt)
        {
            foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
                rb.Step(dt, gravity);
            UpdateContacts();
        }

        private static List<Collider2D> Colliders(int layerMask)
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0)
                    list.Add(c);
            return list;
        }

        private static bool Cast(Collider2D c, Vector2 o, float r, Vector2 d, out float t)
        {
            t = 0f;
            if ((c.ClosestPoint(o) - o).magnitude <= r)
                return true;
            if (d.x == 0f && d.y == 0f)
                return false;
            Vector2 center = c.Center;
            if (c is CircleCollider2D)
                return RayCircle(o, d, center, c.Radius + r, out t);
            Vector2 h = c.Half;
            t = float.PositiveInfinity;
            float s;
            if (RayBox(o, d, center, new Vector2(h.x + r, h.y), out s))
                t = System.Math.Min(t, s);
            if (RayBox(o, d, center, new Vector2(h.x, h.y + r), out s))
                t = System.Math.Min(t, s);
            if (r > 0f)
            {
                for (int i = 0; i < 4; i++)
                {
                    Vector2 corner = center + new Vector2(i % 2 == 0 ? h.x : -h.x, i < 2 ? h.y : -h.y);
                    if (RayCircle(o, d, corner, r, out s))
                        t = System.Math.Min(t, s);
                }
            }
            return !float.IsPositiveInfinity(t);
        }

        private static bool RayCircle(Vector2 o, Vector2 d, Vector2 center, float r, out float t)
        {
            Vector2 m = o - center;
            float b = Vector2.Dot(m, d);
            float disc = b * b - (m.sqrMagnitude - r * r);
            t = 0f;
            if (disc < 0f)
                return false;
            t = -b - (float)System.Math.Sqrt(disc);
            return t >= 0f;
        }

        private static bool RayBox(Vector2 o, Vector2 d, Vector2 center, Vector2 h, out float t)
        {
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            float[] os = { o.x - center.x, o.y - center.y }, ds = { d.x, d.y }, hs = { h.x, h.y };
            t = 0f;
            for (int i = 0; i < 2; i++)
            {
                if (ds[i] == 0f)
                {
                    if (os[i] < -hs[i] || os[i] > hs[i])
                        return false;
                    continue;
                }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                tMin = System.Math.Max(tMin, System.Math.Min(t1, t2));
                tMax = System.Math.Min(tMax, System.Math.Max(t1, t2));
            }
            t = tMin;
            return tMin <= tMax && tMin >= 0f;
        }

        private static void UpdateContacts()
        {
            List<Collider2D> all = Colliders(~0);
            Rigidbody2D[] bodies = new Rigidbody2D[all.Count];
            for (int i = 0; i < all.Count; i++)
                bodies[i] = all[i].Body;

            Dictionary<long, Contact> now = new Dictionary<long, Contact>();
            List<Contact> entered = new List<Contact>();
            List<Contact> stayed = new List<Contact>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Rigidbody2D ra = bodies[i], rb = bodies[j];
                    if ((ra == null && rb == null) || ra == rb || _ignoredLayers[a.gameObject.layer, b.gameObject.layer])
                        continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic))
                        continue;
                    if (!a.Overlaps(b))
                        continue;
                    long key = Key(a, b);
                    Contact c;
                    if (_contacts.TryGetValue(key, out c) && c.Trigger == trigger)
                    {
                        stayed.Add(c);
                    }
                    else
                    {
                        c = new Contact { A = a, B = b, Trigger = trigger, TargetsA = Targets(a, ra), TargetsB = Targets(b, rb) };
                        entered.Add(c);
                    }
                    now[key] = c;
                }
            }

            foreach (KeyValuePair<long, Contact> pair in _contacts)
            {
                Contact old;
                if (!now.TryGetValue(pair.Key, out old) || old != pair.Value)
                    Send(pair.Value, pair.Value.Trigger ? "OnTriggerExit2D" : "OnCollisionExit2D");
            }
            _contacts = now;
            foreach (Contact c in entered)
                Send(c, c.Trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
            // Collision contacts that persist get no OnCollisionStay2D here, unlike Unity, which
            // sends it each step; only triggers receive a stay message.
            foreach (Contact c in stayed)
                if (c.Trigger)
                    Send(c, "OnTriggerStay2D");
        }

        private static long Key(Collider2D a, Collider2D b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
        }

        private static GameObject[] Targets(Collider2D c, Rigidbody2D body)
        {
            if (body == null || body.gameObject == c.gameObject)
                return new GameObject[] { c.gameObject };
            return new GameObject[] { c.gameObject, body.gameObject };
        }

        private static void Send(Contact c, string message)
        {
            object toA = c.Trigger ? (object)c.B : new Collision2D(c.B);
            object toB = c.Trigger ? (object)c.A : new Collision2D(c.A);
            foreach (GameObject go in c.TargetsA)
                if (go != null)
                    go.SendMessage(message, toA, SendMessageOptions.DontRequireReceiver);
            foreach (GameObject go in c.TargetsB)
                if (go != null)
                    go.SendMessage(message, toB, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            // Only BoxCollider components are tested, while Unity's Physics.Raycast also hits
            // sphere, capsule, mesh and other 3D colliders.
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                if (!box.enabled || box.gameObject.layer == 2)
                    continue;
                Transform t = box.transform;
                Vector3 o = t.InverseTransformPoint(ray.origin) - box.center;
                Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - box.center - o;
                float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z };
                float[] hs = { box.size.x * 0.5f, box.size.y * 0.5f, box.size.z * 0.5f };
                float tMin = float.NegativeInfinity, tMax = maxDistance;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (System.Math.Abs(ds[i]) < 1e-9f)
                    {
                        miss = os[i] < -hs[i] || os[i] > hs[i];
                        continue;
                    }
                    float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                    tMin = System.Math.Max(tMin, System.Math.Min(t1, t2));
                    tMax = System.Math.Min(tMax, System.Math.Max(t1, t2));
                    miss = tMin > tMax;
                }
                if (miss || tMin < 0f || (found && tMin >= hitInfo.distance))
                    continue;
                found = true;
                hitInfo = new RaycastHit { collider = box, point = ray.origin + ray.direction * tMin, distance = tMin };
            }
            return found;
        }
    }
}
