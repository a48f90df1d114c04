// Stand-in for the Unity engine (UnityEngine): Camera, its settings and its projection math (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4,
    }

    public class Camera : Behaviour
    {
        // Every camera made, in the order made; destroyed ones are dropped when next looked at.
        private static readonly List<Camera> s_Cameras = new List<Camera>();

        public Camera() { s_Cameras.Add(this); }

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.192156866f, 0.3019608f, 0.4745098f, 0f);
        public RenderTexture targetTexture { get; set; }
        // The viewport rectangle, as fractions of the screen.
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        private bool isLive { get { return this != null && isActiveAndEnabled; } }

        private static List<Camera> LiveCameras()
        {
            s_Cameras.RemoveAll(c => c == null);
            List<Camera> live = s_Cameras.FindAll(c => c.isLive);
            // Sorted by depth, as Unity orders allCameras; the order made breaks ties.
            List<Camera> sorted = new List<Camera>(live);
            sorted.Sort((a, b) => a.depth != b.depth ? a.depth.CompareTo(b.depth) : live.IndexOf(a).CompareTo(live.IndexOf(b)));
            return sorted;
        }

        // The first enabled camera tagged "MainCamera", or null.
        public static Camera main
        {
            get
            {
                s_Cameras.RemoveAll(c => c == null);
                foreach (Camera c in s_Cameras)
                    if (c.isLive && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        public static Camera[] allCameras { get { return LiveCameras().ToArray(); } }

        // The screen size, or the target texture's when the camera draws into one.
        private float screenWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        private float screenHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

        public Rect pixelRect
        {
            get { Rect r = rect; return new Rect(r.x * screenWidth, r.y * screenHeight, r.width * screenWidth, r.height * screenHeight); }
            set { rect = new Rect(value.x / screenWidth, value.y / screenHeight, value.width / screenWidth, value.height / screenHeight); }
        }
        public int pixelWidth { get { return (int)pixelRect.width; } }
        public int pixelHeight { get { return (int)pixelRect.height; } }
        public float aspect
        {
            get { return m_Aspect > 0f ? m_Aspect : (pixelRect.height > 0f ? pixelRect.width / pixelRect.height : 1f); }
            set { m_Aspect = value; }
        }
        private float m_Aspect;

        // Half the view's height and width at distance 1 (perspective) or in world units (orthographic).
        private float halfHeight(float distance)
        {
            return orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);
        }

        // World to camera space: x right, y up, z forward, from the camera's position and rotation.
        private Vector3 ToCamera(Vector3 world) { return Quaternion.Inverse(transform.rotation) * (world - transform.position); }
        private Vector3 FromCamera(Vector3 local) { return transform.position + transform.rotation * local; }

        // Viewport: (0,0) bottom left, (1,1) top right; z is the distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 c = ToCamera(position);
            float h = halfHeight(c.z), w = h * aspect;
            if (h == 0f || w == 0f) return new Vector3(0.5f, 0.5f, c.z);
            return new Vector3(0.5f + 0.5f * c.x / w, 0.5f + 0.5f * c.y / h, c.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = halfHeight(position.z), w = h * aspect;
            return FromCamera(new Vector3((position.x - 0.5f) * 2f * w, (position.y - 0.5f) * 2f * h, position.z));
        }
        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.width != 0f ? (position.x - p.x) / p.width : 0f, p.height != 0f ? (position.y - p.y) / p.height : 0f, position.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        // A ray from the near plane through the viewport point.
        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            if (orthographic) return new Ray(origin, transform.rotation * Vector3.forward);
            return new Ray(origin, origin - transform.position);
        }
        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
    }
}
