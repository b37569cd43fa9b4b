// Stand-in for the engine's object model (UnityEngine): objects, game objects, components,
// transforms, behaviours, messages, coroutines and cloning. Nothing is drawn; state is kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public Type type; public RequireComponent(Type type) { this.type = type; } }
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }

    public class Object
    {
        string objectName = "";
        internal bool destroyed;
        public string name
        {
            get => this is Component c && c.gameObject != null ? c.gameObject.name : objectName;
            set { if (this is Component c && c.gameObject != null) c.gameObject.name = value; else objectName = value; }
        }

        public static implicit operator bool(Object o) => o != null;
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// ToString gives only the name, while Unity's adds the type in brackets, as Cube
        /// (UnityEngine.GameObject).
        /// </summary>
        public override string ToString() => name;

        public static Object Instantiate(Object original) => Clone(original);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Clone(original);
            if (copy is GameObject go) { go.transform.position = position; go.transform.rotation = rotation; }
            return copy;
        }
        static Object Clone(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return Cloner.CloneGameObject(go);
            if (original is Material m) return m.Copy();
            // A component passed here is copied field by field and stays on the same game object,
            // while Unity's Instantiate of a component clones its whole game object and returns
            // the matching component.
            Object copy = (Object)Cloner.ShallowCopy(original);
            copy.destroyed = false;
            return copy;
        }
        public static void Destroy(Object o) => Destroy(o, 0);
        public static void Destroy(Object o, float t) { if (o != null) Host.pendingDestroys.Add((o, Time.time + t)); }
        public static void DestroyObject(Object o) => Destroy(o);
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        internal void Kill()
        {
            if (destroyed) return;
            // No OnDisable or OnDestroy message is sent to the object's scripts when it is
            // destroyed here, unlike Unity, which sends both.
            if (this is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) child.gameObject.Kill();
                foreach (Component c in go.components.ToList()) c.destroyed = true;
                go.transform.SetParentRaw(null);
                Host.scene.Remove(go);
            }
            else if (this is Component c)
            {
                // Destroying a Transform is silently ignored here; Unity also keeps it but logs an
                // error.
                if (c is Transform) return;
                c.gameObject.components.Remove(c);
            }
            destroyed = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true, keepOnLoad, isPrefab;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Host.scene.Add(this);
        }
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            if (inScene) Host.scene.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            // Deactivating only clears the flag and sends no OnDisable, unlike Unity.
            activeSelfFlag = value;
            if (value && activeInHierarchy && !isPrefab) Host.AwakeTree(this);
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy && !isPrefab) Host.Awake(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponentInChildren(Type type) => GetComponentsInChildren(type).FirstOrDefault();
        public Component[] GetComponentsInChildren(Type type)
        {
            var found = new List<Component>();
            if (activeInHierarchy) Collect(this, type, found);
            return found.ToArray();
        }
        static void Collect(GameObject go, Type type, List<Component> found)
        {
            found.AddRange(go.components.Where(c => !c.destroyed && type.IsInstanceOfType(c)));
            foreach (Transform child in go.transform.children)
                if (child.gameObject.activeSelf) Collect(child.gameObject, type, found);
        }

        public Renderer renderer => GetComponent<Renderer>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Collider collider => GetComponent<Collider>();
        public Animation animation => GetComponent<Animation>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Camera camera => GetComponent<Camera>();
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public GUIText guiText => GetComponent<GUIText>();

        public void SendMessage(string method) => Messages.Send(this, method, null, false, SendMessageOptions.RequireReceiver);
        public void SendMessage(string method, object value) => Messages.Send(this, method, value, true, SendMessageOptions.RequireReceiver);
        public void SendMessage(string method, SendMessageOptions options) => Messages.Send(this, method, null, false, options);
        public void SendMessage(string method, object value, SendMessageOptions options) => Messages.Send(this, method, value, true, options);
        public void BroadcastMessage(string method) => Messages.Broadcast(this, method, null, false, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string method, object value) => Messages.Broadcast(this, method, value, true, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string method, SendMessageOptions options) => Messages.Broadcast(this, method, null, false, options);
        public void BroadcastMessage(string method, object value, SendMessageOptions options) => Messages.Broadcast(this, method, value, true, options);
        public void SendMessageUpwards(string method, SendMessageOptions options) => Messages.Upwards(this, method, null, false, options);
        public void SendMessageUpwards(string method, object value, SendMessageOptions options) => Messages.Upwards(this, method, value, true, options);

        /// <summary>
        /// Only an exact name is matched; Unity's Find also takes a path such as Parent/Child.
        /// </summary>
        public static GameObject Find(string name) => Host.scene.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Host.scene.FirstOrDefault(g => !g.destroyed && g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken, started;
        public GameObject gameObject { get => owner; internal set => owner = value; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponentInChildren(Type type) => gameObject.GetComponentInChildren(type);
        public Component[] GetComponentsInChildren(Type type) => gameObject.GetComponentsInChildren(type);

        public Renderer renderer => gameObject.renderer;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Collider collider => gameObject.collider;
        public Animation animation => gameObject.animation;
        public AudioSource audio => gameObject.audio;
        public Camera camera => gameObject.camera;
        public GUITexture guiTexture => gameObject.guiTexture;
        public GUIText guiText => gameObject.guiText;

        public void SendMessage(string method) => gameObject.SendMessage(method);
        public void SendMessage(string method, object value) => gameObject.SendMessage(method, value);
        public void SendMessage(string method, object value, SendMessageOptions options) => gameObject.SendMessage(method, value, options);
        public void SendMessage(string method, SendMessageOptions options) => gameObject.SendMessage(method, options);
        public void BroadcastMessage(string method) => gameObject.BroadcastMessage(method);
        public void BroadcastMessage(string method, object value) => gameObject.BroadcastMessage(method, value);
        public void BroadcastMessage(string method, SendMessageOptions options) => gameObject.BroadcastMessage(method, options);
        public void BroadcastMessage(string method, object value, SendMessageOptions options) => gameObject.BroadcastMessage(method, value, options);
        public void SendMessageUpwards(string method) => Messages.Upwards(gameObject, method, null, false, SendMessageOptions.RequireReceiver);
        public void SendMessageUpwards(string method, object value) => Messages.Upwards(gameObject, method, value, true, SendMessageOptions.RequireReceiver);
        public void SendMessageUpwards(string method, SendMessageOptions options) => gameObject.SendMessageUpwards(method, options);
        public void SendMessageUpwards(string method, object value, SendMessageOptions options) => gameObject.SendMessageUpwards(method, value, options);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// enabled is a plain field: setting it sends no OnEnable or OnDisable, which Unity's
        /// enabled property does.
        /// </summary>
        public bool enabled = true;
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal object waitingFor;
        internal float resumeAt;
        internal int yieldFrame;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Host.coroutines.Add(c);
            Host.Advance(c);
            return c;
        }
        public void Invoke(string method, float seconds) => StartCoroutine(InvokeLater(method, seconds));
        IEnumerator InvokeLater(string method, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Messages.Call(this, method, null, false);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position; Quaternion r = rotation;
                SetParentRaw(value);
                position = p; rotation = r;
                if (value != null && value.gameObject.isPrefab) Host.MakePrefab(gameObject);
            }
        }
        internal void SetParentRaw(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }
        public Transform root => parentTransform == null ? this : parentTransform.root;

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : parentTransform.rotation.Inverse() * value;
        }
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set
            {
                if (parentTransform == null) { localPosition = value; return; }
                Vector3 l = parentTransform.rotation.Inverse() * (value - parentTransform.position);
                Vector3 s = parentTransform.lossyScale;
                localPosition = new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
            }
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
        public void LookAt(Transform target) { if (target != null) LookAt(target.position); }
        public void LookAt(Vector3 point)
        {
            Vector3 d = point - position;
            if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d);
        }
        /// <summary>
        /// Only direct children with the exact name match; Unity's Transform.Find also follows a
        /// path such as Child/Grandchild.
        /// </summary>
        public Transform Find(string childName) => children.FirstOrDefault(c => c.gameObject.name == childName);
        public void DetachChildren() { foreach (Transform c in children.ToList()) c.parent = null; }
    }

    /// <summary>SendMessage and its kin: reflection over the object's behaviours.</summary>
    internal static class Messages
    {
        internal static void Send(GameObject go, string method, object value, bool hasValue, SendMessageOptions options)
        {
            if (go == null || !go.activeInHierarchy) return;
            if (!Deliver(go, method, value, hasValue) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }
        internal static void Broadcast(GameObject go, string method, object value, bool hasValue, SendMessageOptions options)
        {
            if (go == null || !go.activeInHierarchy) return;
            bool any = false;
            Walk(go, g => any |= Deliver(g, method, value, hasValue));
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + method + " has no receiver!");
        }
        static void Walk(GameObject go, Action<GameObject> act)
        {
            act(go);
            foreach (Transform c in go.transform.children.ToList())
                if (c.gameObject.activeSelf && !c.destroyed) Walk(c.gameObject, act);
        }
        internal static void Upwards(GameObject go, string method, object value, bool hasValue, SendMessageOptions options)
        {
            if (go == null || !go.activeInHierarchy) return;
            bool any = false;
            for (Transform t = go.transform; t != null; t = t.parent) any |= Deliver(t.gameObject, method, value, hasValue);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessageUpwards " + method + " has no receiver!");
        }
        static bool Deliver(GameObject go, string method, object value, bool hasValue)
        {
            bool any = false;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed) any |= Call(mb, method, value, hasValue);
            return any;
        }
        internal static bool Call(MonoBehaviour mb, string method, object value, bool hasValue)
        {
            MethodInfo m = Find(mb.GetType(), method);
            if (m == null) return false;
            object[] args = new object[0];
            if (m.GetParameters().Length == 1)
            {
                Type p = m.GetParameters()[0].ParameterType;
                bool fits = value == null ? !p.IsValueType : p.IsInstanceOfType(value);
                if (!hasValue || !fits)
                {
                    Debug.LogError("Failed to call function " + method + " of class " + mb.GetType().Name + ": the value does not fit " + p.Name);
                    return true;
                }
                args = new[] { value };
            }
            try
            {
                object result = m.Invoke(mb, args);
                if (result is IEnumerator e) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
            return true;
        }
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo Find(Type type, string method)
        {
            if (cache.TryGetValue((type, method), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1);
                if (found != null) break;
            }
            return cache[(type, method)] = found;
        }
    }

    /// <summary>Instantiate of a game object: the whole hierarchy with every component's fields.</summary>
    internal static class Cloner
    {
        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        internal static object ShallowCopy(object o) => memberwise.Invoke(o, null);

        internal static GameObject CloneGameObject(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component src) CopyFields(src, (Component)pair.Value, map);
            if (copy.activeSelf) Host.AwakeTree(copy);
            return copy;
        }
        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true) { tag = src.tag, layer = src.layer, activeSelfFlag = src.activeSelfFlag };
            map[src] = go;
            foreach (Component c in src.components)
            {
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = go;
                go.components.Add(nc);
                map[c] = nc;
            }
            Transform t = go.transform;
            t.SetParentRaw(parent);
            t.localPosition = src.transform.localPosition;
            t.localRotation = src.transform.localRotation;
            t.localScale = src.transform.localScale;
            foreach (Transform child in src.transform.children) CopyTree(child.gameObject, t, map);
            return go;
        }
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Transform) return;
            // Every field is copied, private and non-serialized ones too, unlike Unity's
            // Instantiate, which copies only serialized fields and leaves the rest at the values a
            // new instance gets.
            for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }
        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (v is Array a)
            {
                Array na = (Array)a.Clone();
                for (int i = 0; i < na.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                return na;
            }
            // A List or other collection, and any object of a class not marked Serializable, is
            // shared by original and clone here, while Unity gives the clone its own copy of a
            // serialized List.
            if (v == null || v is string || v is Delegate || v.GetType().IsValueType || !v.GetType().IsSerializable || v is System.Collections.ICollection) return v;
            object copy = ShallowCopy(v);
            foreach (FieldInfo f in copy.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                f.SetValue(copy, CopyValue(f.GetValue(copy), map));
            return copy;
        }
    }
}
