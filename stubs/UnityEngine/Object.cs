// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and the frame loop.
// It is a plain stand-in so that the game's scripts run without Unity: no rendering, physics or editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = !a, bGone = !b;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override string ToString() => name + " (" + GetType().Name + ")";
        internal object Copy() => MemberwiseClone();

        /// <summary>
        /// Destruction is immediate here and sends no OnDestroy; Unity destroys at the end of the
        /// current frame and then calls OnDestroy.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (!o) return;
            if (o is GameObject g) Engine.DestroyTree(g);
            else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            else o.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object o)
        {
            if (o is Component c) o = c.gameObject;
            // A child here keeps its whole root; Unity applies DontDestroyOnLoad only to root
            // objects and warns for others.
            if (o is GameObject g) g.transform.Root.gameObject.kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var source = original is Component c ? c.gameObject : original as GameObject;
            var map = new Dictionary<Object, Object>();
            Engine.suspendAwake++;
            var clone = Engine.Clone(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map) if (pair.Value is MonoBehaviour m) Engine.Remap(m, map);
            if (parent != null) clone.transform.SetParent(parent, false);
            Engine.suspendAwake--;
            Engine.AwakeTree(clone);
            return (T)map[original];
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Engine.ActiveObjects().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            var result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, prefab;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // Every object gets a RectTransform here; Unity gives a plain game object a Transform.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Engine.AwakeTree(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() is T found) return found;
            return default;
        }

        /// <summary>
        /// An undefined tag gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.ActiveObjects().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine { }

    public class WaitForEndOfFrame { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.Step(this, routine);
            return new Coroutine();
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.repeats.Add(new Engine.Repeat { owner = this, method = methodName, left = time, rate = repeatRate });
    }

    /// <summary>The host's side of the engine: frames, scene loading and the object registry.</summary>
    public static class Engine
    {
        internal class Repeat { public MonoBehaviour owner; public string method; public float left, rate; }
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Repeat> repeats = new List<Repeat>();
        static List<(MonoBehaviour owner, IEnumerator routine)> waiting = new List<(MonoBehaviour, IEnumerator)>(), endOfFrame = new List<(MonoBehaviour, IEnumerator)>();
        static List<Action> nextFrame = new List<Action>();
        internal static int suspendAwake, frameCount;
        internal static string pendingScene, activeScene = "";
        public const float FrameTime = 1f / 30;

        /// <summary>Builds the named scene's objects; the player sets it.</summary>
        public static Action<string> SceneBuilder;

        /// <summary>Keeps a built object out of the scene, as a prefab asset that Instantiate copies.</summary>
        public static GameObject Prefab(GameObject g)
        {
            g.prefab = true;
            roots.Remove(g);
            return g;
        }

        internal static void Later(Action action) => nextFrame.Add(action);

        /// <summary>Destroys every object, kept ones too, as a fresh start of the game would find it.</summary>
        public static void Reset()
        {
            foreach (var g in roots.ToArray()) DestroyTree(g);
            repeats.Clear(); waiting.Clear(); endOfFrame.Clear(); nextFrame.Clear();
            pendingScene = null;
            Time.timeScale = 1;
        }

        /// <summary>Runs one frame of FrameTime game seconds.</summary>
        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            if (pendingScene != null) LoadPending();
            var calls = nextFrame; nextFrame = new List<Action>();
            foreach (var call in calls)
                try { call(); } catch (Exception e) { Debug.LogError(e); }
            foreach (var m in Behaviours().Where(m => !m.started).ToList())
                if (Alive(m)) { m.started = true; Call(m, "Start"); }
            // Only Update runs each frame here; Unity also sends FixedUpdate and LateUpdate.
            foreach (var m in Behaviours().Where(m => m.started).ToList())
                if (Alive(m)) Call(m, "Update");
            foreach (var r in repeats.ToArray())
            {
                if (!r.owner) { repeats.Remove(r); continue; }
                if (!Alive(r.owner) || (r.left -= Time.deltaTime) > 0) continue;
                r.left += r.rate;
                Call(r.owner, r.method);
            }
            Resume(ref waiting);
            Resume(ref endOfFrame);
        }

        static void Resume(ref List<(MonoBehaviour owner, IEnumerator routine)> list)
        {
            var now = list; list = new List<(MonoBehaviour, IEnumerator)>();
            // A routine resumes here even while its object is inactive; Unity stops an object's
            // coroutines when it is deactivated.
            foreach (var (owner, routine) in now) if (owner) Step(owner, routine);
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            // Any yield but WaitForEndOfFrame waits one frame here, a yielded routine too; Unity
            // runs a yielded coroutine to its end before resuming.
            if (!routine.MoveNext()) return;
            (routine.Current is WaitForEndOfFrame ? endOfFrame : waiting).Add((owner, routine));
        }

        static void LoadPending()
        {
            string scene = pendingScene;
            pendingScene = null;
            foreach (var g in roots.Where(g => !g.kept).ToArray()) DestroyTree(g);
            activeScene = scene;
            suspendAwake++;
            SceneBuilder(scene);
            suspendAwake--;
            foreach (var g in roots.ToArray()) AwakeTree(g);
        }

        static bool Alive(MonoBehaviour m) => m && m.enabled && m.gameObject.activeInHierarchy;

        /// <summary>Active objects in hierarchy order, roots first.</summary>
        public static IEnumerable<GameObject> ActiveObjects() => roots.ToArray().SelectMany(g => Tree(g, true));

        static IEnumerable<GameObject> Tree(GameObject g, bool activeOnly)
        {
            if (g.destroyed || (activeOnly && !g.activeSelf)) yield break;
            yield return g;
            foreach (var child in g.transform.children.ToArray())
                foreach (var d in Tree(child.gameObject, activeOnly)) yield return d;
        }

        static IEnumerable<MonoBehaviour> Behaviours() => ActiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray()).Where(m => m.awoken);

        internal static void AwakeTree(GameObject g)
        {
            if (suspendAwake > 0 || g.prefab || !g.activeInHierarchy) return;
            foreach (var m in g.components.OfType<MonoBehaviour>().ToArray())
                if (!m.awoken && !m.destroyed) { m.awoken = true; Call(m, "Awake"); }
            foreach (var child in g.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        internal static void DestroyTree(GameObject g)
        {
            foreach (var d in Tree(g, false).ToList())
            {
                d.destroyed = true;
                d.components.ForEach(c => c.destroyed = true);
            }
            g.transform.parent?.children.Remove(g.transform);
            roots.Remove(g);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a message method by name, private ones too, as Unity does; an exception is logged.</summary>
        static void Call(MonoBehaviour m, string name)
        {
            var key = (m.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = m.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = method;
            }
            // A message method returning IEnumerator, such as a coroutine Start, is invoked but
            // never stepped here, so none of its body runs; Unity runs it as a coroutine.
            try { method?.Invoke(m, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var g = new GameObject(source.name) { tag = source.tag };
            if (!source.activeSelf) g.SetActive(false);
            var from = (RectTransform)source.transform;
            var to = (RectTransform)g.transform;
            to.localPosition = from.localPosition; to.localEulerAngles = from.localEulerAngles;
            to.localScale = from.localScale; to.sizeDelta = from.sizeDelta;
            map[source] = g; map[from] = to;
            foreach (var c in source.components.Skip(1))
            {
                // Every field, private and unserialized ones too, is copied here; Unity's
                // Instantiate copies serialized fields only.
                var copy = (Component)c.Copy();
                copy.gameObject = g;
                if (copy is MonoBehaviour m) m.awoken = m.started = false;
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform.children)
                Clone(child.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }

        /// <summary>Points the fields of a copied component that refer into the original at their copies.</summary>
        internal static void Remap(MonoBehaviour m, Dictionary<Object, Object> map)
        {
            for (var t = m.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // A copied UnityEvent comes out empty here; Unity copies its persistent
                    // listeners.
                    object value = f.GetValue(m);
                    if (value is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(m, mapped);
                    else if (value is Events.UnityEventBase) f.SetValue(m, Activator.CreateInstance(f.FieldType));
                    else if (value is IList list && typeof(Object).IsAssignableFrom(f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments().FirstOrDefault()))
                    {
                        var copy = f.FieldType.IsArray ? (IList)((Array)list).Clone() : (IList)Activator.CreateInstance(f.FieldType, list);
                        for (int i = 0; i < copy.Count; i++)
                            if (copy[i] is Object e && map.TryGetValue(e, out var me)) copy[i] = me;
                        f.SetValue(m, copy);
                    }
                }
        }
    }
}
