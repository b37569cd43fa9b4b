// The host side of the engine stand-in (not engine API): steps frames, sets input, platform,
// screen and the prefs file, marks prefabs, resets between runs, and lets a caller read back what
// happened (log, level loaded, URLs opened, quit, IMGUI texts, ad SDK calls).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Drives a scene frame by frame. Step runs one pass over the live objects in this order:
    /// Start, FixedUpdate, physics, mouse messages, Update, coroutines, agent moves, LateUpdate,
    /// OnGUI, then due destroys and any pending level load. Run repeats Step over a span of time.
    /// The static lists and sets hold the scene, the per-frame key and click edges, and the
    /// read-back logs, and Reset restores all of them, so each run starts from the same state.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float at)> pendingDestroys = new List<(Object, float)>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static readonly HashSet<string> clicks = new HashSet<string>(), frameClicks = new HashSet<string>();
        internal static readonly List<(Collider a, Collider b)> contacts = new List<(Collider, Collider)>();
        internal static string pendingLevel;
        internal static int frame;
        internal static Collider hovered, pressed;

        public static readonly List<string> Log = new List<string>();
        public static readonly List<string> OpenedUrls = new List<string>();
        public static readonly List<string> AdCalls = new List<string>();
        public static readonly List<string> GuiTexts = new List<string>();
        public static string LoadedLevel = "";
        public static bool QuitAsked;
        public static RuntimePlatform Platform = RuntimePlatform.WindowsPlayer;
        public static int ScreenWidth = 800, ScreenHeight = 480;
        public static Vector3 MousePosition;
        public static Touch[] Touches = new Touch[0];

        /// <summary>Empties the scene and every kept state, for a fresh run.</summary>
        public static void Reset()
        {
            foreach (GameObject go in scene.ToList()) go.Kill();
            scene.Clear(); coroutines.Clear(); pendingDestroys.Clear(); contacts.Clear();
            held.Clear(); down.Clear(); up.Clear(); clicks.Clear(); frameClicks.Clear();
            Log.Clear(); OpenedUrls.Clear(); AdCalls.Clear(); GuiTexts.Clear();
            LoadedLevel = ""; pendingLevel = null; QuitAsked = false; frame = 0; hovered = pressed = null;
            Platform = RuntimePlatform.WindowsPlayer; ScreenWidth = 800; ScreenHeight = 480;
            MousePosition = Vector3.zero; Touches = new Touch[0]; Screen.showCursor = true;
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1;
            PlayerPrefs.Reset(null);
            Random.rng = new System.Random(1);
            BrowserPage.Reset();
        }

        /// <summary>The live scene objects, active or not.</summary>
        public static GameObject[] SceneObjects => scene.Where(g => !g.destroyed).ToArray();
        public static int Count(string name) => scene.Count(g => !g.destroyed && g.name == name);

        public static void SetPrefsFile(string path) => PlayerPrefs.Reset(path);
        public static void Press(KeyCode key) { held.Add(key); down.Add(key); }
        public static void Release(KeyCode key) { held.Remove(key); up.Add(key); }
        public static void Click(string buttonText) => clicks.Add(buttonText);
        public static void MarkPrefab(GameObject go) => MakePrefab(go);

        /// <summary>Screen point of a world point seen by the main camera (to aim the mouse).</summary>
        public static Vector3 ScreenPoint(Vector3 world)
        {
            Camera cam = Camera.main;
            Vector3 local = cam.transform.rotation.Inverse() * (world - cam.transform.position);
            float half = (float)Math.Tan(cam.fieldOfView * Mathf.Deg2Rad / 2) * local.z;
            return new Vector3(ScreenWidth / 2f * (1 + local.x / (half * ScreenWidth / ScreenHeight)), ScreenHeight / 2f * (1 + local.y / half), local.z);
        }

        public static void Quit() => Each<MonoBehaviour>(mb => Messages.Call(mb, "OnApplicationQuit", null, false), false);
        public static void Pause(bool paused) => Each<MonoBehaviour>(mb => Messages.Call(mb, "OnApplicationPause", paused, true), false);

        public static void Step(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            frameClicks.Clear(); frameClicks.UnionWith(clicks); clicks.Clear();
            BrowserPage.Deliver();
            Each<MonoBehaviour>(mb => { if (mb.awoken && !mb.started) Start(mb); }, true);
            // FixedUpdate runs exactly once per Step whatever the frame length, and it sees the
            // frame's deltaTime. Unity runs it zero or more times per frame at the fixed timestep,
            // with deltaTime set to fixedDeltaTime.
            Each<MonoBehaviour>(mb => Messages.Call(mb, "FixedUpdate", null, false), true);
            Physics.Step();
            MouseEvents();
            Each<MonoBehaviour>(mb => Messages.Call(mb, "Update", null, false), true);
            foreach (Coroutine c in coroutines.ToList()) if (Ready(c)) Advance(c);
            Each<NavMeshAgent>(a => a.Move(), true);
            Each<MonoBehaviour>(mb => Messages.Call(mb, "LateUpdate", null, false), true);
            GuiTexts.Clear();
            // OnGUI is called once per Step here; Unity calls it several times per frame, once for
            // each layout, repaint and input event.
            Each<MonoBehaviour>(mb => Messages.Call(mb, "OnGUI", null, false), true);
            down.Clear(); up.Clear();
            foreach (var d in pendingDestroys.Where(d => d.at <= Time.time).ToList()) { pendingDestroys.Remove(d); d.obj.Kill(); }
            if (pendingLevel != null)
            {
                foreach (GameObject go in scene.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) go.Kill();
                LoadedLevel = pendingLevel;
                pendingLevel = null;
            }
        }
        public static void Run(float seconds, float frameLength = 0.02f)
        {
            for (float t = 0; t < seconds - 1E-4f; t += frameLength) Step(frameLength);
        }

        static void Start(MonoBehaviour mb)
        {
            mb.started = true;
            Messages.Call(mb, "Start", null, false);
        }
        static void Each<T>(Action<T> act, bool enabledOnly) where T : Component
        {
            foreach (GameObject go in scene.ToList())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (T c in go.components.OfType<T>().ToList())
                {
                    if (c.destroyed || go.destroyed || !go.activeInHierarchy) continue;
                    if (enabledOnly && c is Behaviour b && !b.enabled) continue;
                    try { act(c); } catch (Exception e) { Debug.LogException(e); }
                }
            }
        }

        internal static void Awake(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            if (c is MonoBehaviour mb) Messages.Call(mb, "Awake", null, false);
        }
        internal static void AwakeTree(GameObject go)
        {
            foreach (Component c in go.components.ToList()) if (!c.destroyed) Awake(c);
            foreach (Transform child in go.transform.children.ToList()) if (child.gameObject.activeSelf) AwakeTree(child.gameObject);
        }
        internal static void MakePrefab(GameObject go)
        {
            go.isPrefab = true;
            scene.Remove(go);
            foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
        }

        static bool Ready(Coroutine c)
        {
            if (c.done) { coroutines.Remove(c); return false; }
            if (c.owner.destroyed || c.owner.gameObject.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); return false; }
            if (frame <= c.yieldFrame) return false;
            switch (c.waitingFor)
            {
                case WaitForSeconds _: return Time.time >= c.resumeAt;
                case Coroutine other: return other.done;
                default: return true;
            }
        }
        internal static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { c.done = true; coroutines.Remove(c); return; }
            c.waitingFor = c.routine.Current;
            c.yieldFrame = frame;
            if (c.waitingFor is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
        }

        static void MouseEvents()
        {
            Camera cam = Camera.main;
            if (cam == null) return;
            Collider over = Physics.Raycast(cam.ScreenPointToRay(MousePosition), out RaycastHit hit, Mathf.Infinity) ? hit.collider : null;
            // Only enter and exit are sent when the hover changes; unlike Unity, no OnMouseOver is
            // sent each frame while the pointer stays on a collider.
            if (over != hovered)
            {
                if (hovered != null) hovered.gameObject.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
                if (over != null) over.gameObject.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
                hovered = over;
            }
            if (down.Contains(KeyCode.Mouse0) && over != null)
            {
                pressed = over;
                over.gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
            }
            if (up.Contains(KeyCode.Mouse0) && pressed != null)
            {
                Collider was = pressed;
                pressed = null;
                was.gameObject.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
                if (was == over) was.gameObject.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
