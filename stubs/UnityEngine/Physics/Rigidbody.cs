// Stand-in for the Unity engine: Rigidbody2D (moved by Physics2D.Simulate), the 3D Rigidbody as a
// state holder, and the force and constraint enums.
namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }

    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1
    }

    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezeRotation = 4
    }

    public class Rigidbody2D : Component
    {
        const float RadToDeg = 57.29578f;

        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1f;
        public float drag;
        public float gravityScale = 1f;
        public bool isKinematic;
        public RigidbodyConstraints2D constraints;

        private Vector2 _force;
        private Vector2 _impulse;
        private float _torque;
        private float _angularImpulse;
        private bool _hasMove;
        private Vector2 _movePosition;

        public bool freezeRotation
        {
            get { return (constraints & RigidbodyConstraints2D.FreezeRotation) != 0; }
            set { constraints = value ? constraints | RigidbodyConstraints2D.FreezeRotation : constraints & ~RigidbodyConstraints2D.FreezeRotation; }
        }

        public Vector2 position
        {
            get { return transform.position; }
            // Writes the transform at once and keeps its z, whereas Unity moves the body and
            // updates the transform only after the next physics step.
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public void MovePosition(Vector2 p)
        {
            _hasMove = true;
            _movePosition = p;
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic)
                return;
            if (mode == ForceMode2D.Impulse)
                _impulse += force;
            else
                _force += force;
        }

        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force)
        {
            AddForce(force, mode);
            Vector2 r = position - this.position;
            AddTorque(r.x * force.y - r.y * force.x, mode);
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic)
                return;
            if (mode == ForceMode2D.Impulse)
                _angularImpulse += torque;
            else
                _torque += torque;
        }

        internal void Step(float dt, Vector2 gravity)
        {
            float m = mass > 0f ? mass : 1f;
            if (!isKinematic)
            {
                velocity += (gravity * gravityScale + _force / m) * dt + _impulse / m;
                velocity *= 1f / (1f + drag * dt);
                // Torque is divided by mass here, whereas Unity's Rigidbody2D divides it by the
                // body's rotational inertia.
                angularVelocity += (_torque * dt + _angularImpulse) / m * RadToDeg;
            }
            _force = Vector2.zero;
            _impulse = Vector2.zero;
            _torque = 0f;
            _angularImpulse = 0f;

            if (_hasMove)
            {
                _hasMove = false;
                position = _movePosition;
            }
            else if (velocity.x != 0f || velocity.y != 0f)
            {
                position += velocity * dt;
            }
            if (!freezeRotation && angularVelocity != 0f)
            {
                Vector3 e = transform.eulerAngles;
                transform.eulerAngles = new Vector3(e.x, e.y, e.z + angularVelocity * dt);
            }
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public bool isKinematic;
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7f;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        /// <summary>
        /// Unity applies torque through the inertia tensor during the next physics step; this stub
        /// divides by mass, changes angularVelocity at once and clamps it here.
        /// </summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic)
                return;
            Vector3 t = transform.TransformDirection(torque);
            float m = mass > 0f ? mass : 1f;
            switch (mode)
            {
                case ForceMode.Force: t = t * (Time.fixedDeltaTime / m); break;
                case ForceMode.Impulse: t = t / m; break;
                case ForceMode.Acceleration: t = t * Time.fixedDeltaTime; break;
            }
            angularVelocity += t;
            if (angularVelocity.magnitude > maxAngularVelocity)
                angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }
    }
}
