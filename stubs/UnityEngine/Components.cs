// Stand-in for the engine's built-in components (UnityEngine): rendering state, plain physics
// with axis-aligned boxes, navigation in straight lines, legacy animation, sound, cameras and the
// GUI elements. Nothing is drawn or heard; each keeps the state a caller can read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default, Once, Loop, ClampForever }

    public class Texture : Object
    {
        public int width, height;
    }
    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public void SetPixel(int x, int y, Color c) => pixels[y * width + x] = c;
        public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();
        public Color GetPixel(int x, int y) => pixels[y * width + x];
        /// <summary>
        /// Apply does nothing here, while in Unity it uploads the set pixels to the GPU; this class
        /// keeps them in the array GetPixel reads, so reads see each SetPixel at once.
        /// </summary>
        public void Apply() { }
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.white;
        internal Material Copy() { var m = (Material)Cloner.ShallowCopy(this); m.colors = new Dictionary<string, Color>(colors); m.destroyed = false; return m; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[1];
        bool ownCopies;
        public Material sharedMaterial { get => sharedMaterials[0]; set => sharedMaterials[0] = value; }
        /// <summary>The first read gives this renderer its own copies of its materials.</summary>
        public Material[] materials
        {
            get
            {
                if (!ownCopies) { sharedMaterials = sharedMaterials.Select(m => m?.Copy()).ToArray(); ownCopies = true; }
                return sharedMaterials;
            }
        }
        public Material material { get => materials[0]; set { sharedMaterials[0] = value; ownCopies = false; } }
    }

    public class Mesh : Object
    {
        public Bounds bounds;
    }
    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get => sharedMesh ?? (sharedMesh = new Mesh()); set => sharedMesh = value; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        /// <summary>
        /// Only BoxCollider overrides this, so any other collider is never hit by a ray and, for
        /// contacts, is a single point at its position; Unity's sphere, capsule and mesh colliders
        /// have their own shapes.
        /// </summary>
        internal virtual bool Intersect(Ray ray, out float distance) { distance = 0; return false; }
        internal virtual (Vector3 min, Vector3 max) Box() => (transform.position, transform.position);
        public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            if (!Intersect(ray, out float d) || d > maxDistance) return false;
            hit = new RaycastHit { collider = this, distance = d, point = ray.origin + ray.direction * d };
            return true;
        }
    }
    /// <summary>Axis-aligned box: centre and size scaled by the transform's lossyScale.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        /// <summary>
        /// The box ignores the transform's rotation and stays axis-aligned, unlike Unity, where a
        /// box collider turns with its object.
        /// </summary>
        internal override (Vector3 min, Vector3 max) Box()
        {
            Vector3 s = transform.lossyScale;
            Vector3 c = transform.position + Vector3.Scale(center, s);
            Vector3 h = Vector3.Scale(size, s) / 2;
            h = new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z));
            return (c - h, c + h);
        }
        internal override bool Intersect(Ray ray, out float distance)
        {
            // A ray that starts inside the box does not hit it, as with the engine's colliders.
            var (min, max) = Box();
            float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            distance = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1E-9f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
                float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
                if (a > b) (a, b) = (b, a);
                t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
                if (t0 > t1) return false;
            }
            distance = t0;
            return t0 >= 0;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool useGravity = true;
        public void AddRelativeForce(float x, float y, float z) => velocity += transform.rotation * new Vector3(x, y, z) / mass * Time.fixedDeltaTime;
        public void AddExplosionForce(float power, Vector3 position, float radius, float upwards)
        {
            Vector3 d = transform.position - position;
            if (d.magnitude > radius) return;
            Vector3 dir = (d.normalized + Vector3.up * upwards).normalized;
            velocity += dir * (power * (1 - d.magnitude / radius)) / mass * Time.fixedDeltaTime;
        }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        static IEnumerable<Collider> Live(int mask) => Host.scene.Where(g => !g.destroyed && g.activeInHierarchy && (mask & (1 << g.layer)) != 0)
            .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray, out hit, maxDistance, -5);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default;
            bool any = false;
            foreach (Collider c in Live(layerMask))
                if (c.Raycast(ray, out RaycastHit h, maxDistance) && (!any || h.distance < hit.distance)) { hit = h; any = true; }
            return any;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) =>
            Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit) => Linecast(start, end, out hit, -5);
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask) =>
            Raycast(new Ray(start, end - start), out hit, Vector3.Distance(start, end), layerMask);
        public static Collider[] OverlapSphere(Vector3 position, float radius) => Live(-1).Where(c =>
        {
            var (min, max) = c.Box();
            Vector3 p = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
            return Vector3.Distance(p, position) <= radius;
        }).ToArray();

        /// <summary>Moves the rigidbodies, then sends the contact messages of touching boxes.</summary>
        internal static void Step()
        {
            // Bodies are only moved, with no collision response, so they pass through one another;
            // Unity pushes touching bodies apart.
            foreach (Rigidbody rb in Host.scene.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
            {
                if (rb.useGravity) rb.velocity += new Vector3(0, -9.81f, 0) * Time.fixedDeltaTime;
                rb.transform.position += rb.velocity * Time.fixedDeltaTime;
            }
            List<Collider> all = Live(-1).ToList();
            var now = new List<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || (a.rigidbody == null && b.rigidbody == null) || !Touch(a, b)) continue;
                    now.Add((a, b));
                    // No OnCollisionStay, OnCollisionExit or OnTriggerExit is ever sent here;
                    // Unity sends all three.
                    bool trigger = a.isTrigger || b.isTrigger, first = !Host.contacts.Contains((a, b));
                    if (first && !trigger)
                    {
                        a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b }, SendMessageOptions.DontRequireReceiver);
                        b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a }, SendMessageOptions.DontRequireReceiver);
                    }
                    else if (trigger)
                    {
                        string m = first ? "OnTriggerEnter" : "OnTriggerStay";
                        a.gameObject.SendMessage(m, b, SendMessageOptions.DontRequireReceiver);
                        b.gameObject.SendMessage(m, a, SendMessageOptions.DontRequireReceiver);
                    }
                }
            Host.contacts.Clear();
            Host.contacts.AddRange(now);
        }
        static bool Touch(Collider a, Collider b)
        {
            var (amin, amax) = a.Box();
            var (bmin, bmax) = b.Box();
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
        }
    }

    /// <summary>Walks straight toward its destination at speed until within stoppingDistance.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, angularSpeed = 120, stoppingDistance;
        Vector3 target;
        bool hasPath;
        public Vector3 desiredVelocity { get; private set; }
        public Vector3 destination { get => hasPath ? target : transform.position; set { target = value; hasPath = true; } }
        internal void Move()
        {
            desiredVelocity = Vector3.zero;
            if (!hasPath) return;
            Vector3 d = target - transform.position;
            if (d.magnitude <= stoppingDistance || d.magnitude < 1E-4f) return;
            float step = Math.Min(speed * Time.deltaTime, d.magnitude - stoppingDistance);
            desiredVelocity = d.normalized * speed;
            transform.position += d.normalized * step;
            Vector3 flat = new Vector3(d.x, 0, d.z);
            // The agent faces its path at once, ignoring angularSpeed, and walks a straight line
            // through anything in the way; a Unity agent turns at angularSpeed and follows the
            // navmesh.
            if (flat.sqrMagnitude > 0) transform.rotation = Quaternion.LookRotation(flat);
        }
    }

    public class AnimationClip : Object
    {
        public float length = 1;
    }
    [Serializable]
    public class AnimationState
    {
        public string name;
        public float time, length, speed = 1, weight = 1;
        public int layer;
        public bool enabled;
        public WrapMode wrapMode;
        public Transform[] mixingTransforms = new Transform[0];
        public void AddMixingTransform(Transform mix, bool recursive)
        {
            if (!mixingTransforms.Contains(mix)) mixingTransforms = mixingTransforms.Append(mix).ToArray();
            if (recursive) foreach (Transform c in mix.children) AddMixingTransform(c, true);
        }
        public void RemoveMixingTransform(Transform mix) => mixingTransforms = mixingTransforms.Where(t => t != mix).ToArray();
    }
    /// <summary>Holds named states; the one last played, cross-faded or queued is the one playing.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public AnimationState[] states = new AnimationState[0];
        public string playing;
        public void AddClip(AnimationClip c, string newName)
        {
            states = states.Append(new AnimationState { name = newName, length = c.length }).ToArray();
            if (clip == null) clip = c;
        }
        public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);
        bool Start(string name)
        {
            AnimationState s = this[name];
            if (s == null) return false;
            s.enabled = true;
            playing = name;
            return true;
        }
        public bool Play() => clip != null && Start(clip.name);
        public bool Play(string name) => Start(name);
        public void CrossFade(string name) => Start(name);
        /// <summary>
        /// PlayQueued starts the state at once, unlike Unity, which waits until the clips already
        /// playing end; CrossFade likewise switches with no fade.
        /// </summary>
        public void PlayQueued(string name) => Start(name);
        public void Stop(string name) { if (this[name] != null) this[name].enabled = false; if (playing == name) playing = null; }
        /// <summary>
        /// No state time advances, so a state stays playing until Stop or another Play, even with
        /// WrapMode.Once, which in Unity ends after the clip's length.
        /// </summary>
        public bool IsPlaying(string name) => playing == name;
    }

    public class AudioClip : Object
    {
        public float length;
    }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        /// <summary>
        /// isPlaying stays true once set, as no time is counted, unlike Unity, where it turns false
        /// when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        /// <summary>A scene object named "One shot audio", destroyed after the clip's length.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource s = go.AddComponent<AudioSource>();
            s.clip = clip;
            s.Play();
            Object.Destroy(go, clip != null ? clip.length : 0);
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>() is Camera c && c.enabled ? c : null;
        public Ray ScreenPointToRay(Vector3 p)
        {
            float half = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float aspect = (float)Screen.width / Screen.height;
            Vector3 local = new Vector3((p.x / Screen.width * 2 - 1) * half * aspect, (p.y / Screen.height * 2 - 1) * half, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
        /// <summary>pixelInset placed at the object's position times the screen size.</summary>
        public Rect GetScreenRect()
        {
            Vector3 p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
        }
        public bool HitTest(Vector3 screenPosition) => GetScreenRect().Contains(screenPosition);
    }
    public class GUIText : Behaviour
    {
        public string text = "";
        public int fontSize;
        public Vector2 pixelOffset;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }
}
