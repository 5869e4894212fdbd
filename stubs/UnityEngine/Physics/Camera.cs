// Stand-in for the Unity engine: an orthographic Camera whose view follows its transform, the
// screen's size and aspect, and orthographicSize.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        const float NearClip = 0.3f;

        public float orthographicSize = 5f;
        public float depth;
        public float farClipPlane = 1000f;
        public int cullingMask = -1;

        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera"))
                        return c;
                return null;
            }
        }

        /// <summary>
        /// There is no viewport rect: the view always spans the whole screen, while Unity's
        /// Camera.rect can crop it and change the aspect.
        /// </summary>
        private float HalfWidth { get { return orthographicSize * Screen.width / (float)Screen.height; } }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 local = new Vector3((p.x * 2f - 1f) * HalfWidth, (p.y * 2f - 1f) * orthographicSize, p.z);
            return transform.position + transform.TransformDirection(local);
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 local = transform.InverseTransformDirection(p - transform.position);
            return new Vector3(local.x / HalfWidth * 0.5f + 0.5f, local.y / orthographicSize * 0.5f + 0.5f, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, NearClip)), transform.forward);
        }
    }
}
