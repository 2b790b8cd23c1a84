// Stand-in for the Unity engine (UnityEngine): the engine's own components that the game's scripts
// use. Nothing is drawn or played; each keeps the state that the scripts read back.
namespace UnityEngine
{
    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public class Material : Object
    {
        public Texture2D mainTexture;

        public Material() { }
        public Material(Material source) { mainTexture = source.mainTexture; }
    }

    /// <summary>
    /// Seen while its object is active, it is enabled and its box (position ± localScale / 2)
    /// overlaps the x-range that Camera.main shows.
    /// </summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        Material m_sharedMaterial = new Material();
        bool m_ownMaterial;

        public Material sharedMaterial
        {
            get { return m_sharedMaterial; }
            set { m_sharedMaterial = value; m_ownMaterial = false; }
        }

        /// <summary>
        /// As in the engine, the first read gives this renderer a copy of the shared material.
        /// </summary>
        public Material material
        {
            get
            {
                if (!m_ownMaterial)
                    material = new Material(m_sharedMaterial);
                return m_sharedMaterial;
            }
            set { m_sharedMaterial = value; m_ownMaterial = true; }
        }

        public bool isVisible
        {
            get
            {
                Camera camera = Camera.main;
                if (!enabled || !gameObject.activeInHierarchy || camera == null)
                    return false;
                float half = camera.orthographicSize * camera.aspect;
                float x = transform.position.x, width = transform.localScale.x / 2;
                float cameraX = camera.transform.position.x;
                return x + width > cameraX - half && x - width < cameraX + half;
            }
        }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>
    /// A box: the object's position ± localScale / 2.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true;

        internal bool Holds(float x, float y)
        {
            Vector3 p = transform.position, half = transform.localScale * 0.5f;
            return System.Math.Abs(x - p.x) <= half.x && System.Math.Abs(y - p.y) <= half.y;
        }

        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            Vector3 size = (transform.localScale + other.transform.localScale) * 0.5f;
            return System.Math.Abs(a.x - b.x) < size.x && System.Math.Abs(a.y - b.y) < size.y && System.Math.Abs(a.z - b.z) < size.z;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9f;

        /// <summary>
        /// The active camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject o in GameObject.FindGameObjectsWithTag("MainCamera"))
                    if (o.GetComponent<Camera>() != null)
                        return o.GetComponent<Camera>();
                return null;
            }
        }

        /// <summary>
        /// A screen point is the same x and y in the world; the ray looks along +z.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1));
        }
    }

    public static class Physics
    {
        /// <summary>
        /// Hits the nearest active collider whose box holds the ray's x and y.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (Collider collider in Host.ActiveColliders())
            {
                float distance = collider.transform.position.z - ray.origin.z;
                if (collider.Holds(ray.origin.x, ray.origin.y) && distance >= 0 && distance <= maxDistance && distance < nearest)
                {
                    nearest = distance;
                    hitInfo.transform = collider.transform;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }
    }
}
