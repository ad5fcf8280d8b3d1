// Stand-in for the engine's player loop: object copies, deferred destroys, Awake/Start/Update,
// coroutines and scene loads on a fixed 1/60 s clock. The host program drives it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Coroutine : YieldInstruction
    {
        internal Behaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int frame;
        internal float until;
        internal bool done;
    }

    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string pendingScene;

        /// <summary>Exceptions thrown by the project's code, logged as the player would.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        /// <summary>The host's scene builders, by scene name.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static IEnumerable<GameObject> roots => objects.Where(o => !o.destroyed && o.transform.parent == null).ToList();

        public static IEnumerable<T> FindAll<T>() => objects.Where(o => !o.destroyed).SelectMany(o => o.GetComponents<T>());

        /// <summary>Empties the world, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects)
            {
                o.destroyed = true;
                foreach (Component c in o.components) c.destroyed = true;
            }
            objects.Clear(); behaviours.Clear(); pendingDestroy.Clear(); routines.Clear(); errors.Clear();
            pendingScene = null;
            Time.time = 0; Time.frameCount = 0;
            Input.Reset();
            Application.quitRequested = false;
        }

        public static void LoadScene(string name)
        {
            foreach (GameObject root in roots.Where(r => !r.keptOnLoad)) DestroyNow(root);
            scenes[name]();
        }

        /// <summary>
        /// Only Start and Update are run here; LateUpdate and FixedUpdate, which Unity also calls
        /// each frame, are never called.
        /// </summary>
        public static void Frame()
        {
            Time.frameCount++;
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour b in behaviours.ToList())
                {
                    if (b.started || !Live(b)) continue;
                    b.started = any = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours.ToList())
            {
                if (b.started && Live(b)) Call(b, "Update");
            }
            // Coroutines step here whether or not their owner is active, while Unity stops a
            // behaviour's coroutines when its GameObject is deactivated.
            foreach (Coroutine r in routines.ToList())
            {
                if (r.frame < Time.frameCount && !(r.wait is WaitForEndOfFrame) && Ready(r)) Step(r);
            }
            ProcessDestroys();
            foreach (Coroutine r in routines.Where(r => r.wait is WaitForEndOfFrame).ToList()) Step(r);
            ProcessDestroys();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
            Time.time += Time.deltaTime;
            Input.EndFrame();
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Call(Component c, string name)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null) return;
            try { m.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            MethodInfo m = null;
            for (Type t = type; m == null && t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
            {
                m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            }
            return methods[(type, name)] = m;
        }

        internal static Coroutine StartCoroutine(Behaviour owner, IEnumerator routine)
        {
            Coroutine r = new Coroutine { owner = owner, routine = routine };
            routines.Add(r);
            Step(r);
            return r;
        }

        internal static void StopCoroutine(Coroutine r)
        {
            r.done = true;
            routines.Remove(r);
        }

        static bool Ready(Coroutine r)
        {
            switch (r.wait)
            {
                case WaitForSeconds _: return Time.time >= r.until - 0.0001f;
                case WaitUntil w: return w.predicate();
                case Coroutine c: return c.done;
                case AsyncOperation a: return a.isDone;
                default: return true;
            }
        }

        static void Step(Coroutine r)
        {
            bool more = false;
            if (r.owner == null) { StopCoroutine(r); return; }
            try { more = r.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); }
            if (!more) { StopCoroutine(r); return; }
            r.wait = r.routine.Current;
            r.frame = Time.frameCount;
            if (r.wait is WaitForSeconds w) r.until = Time.time + w.seconds;
        }

        static void ProcessDestroys()
        {
            List<Object> list = pendingDestroy.ToList();
            pendingDestroy.Clear();
            foreach (Object o in list) DestroyNow(o);
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyNow(c);
                go.transform.SetParent(null, false);
            }
            else if (o is Component c)
            {
                Call(c, "OnDestroy");
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        /// <summary>
        /// Copies a whole hierarchy: a new instance of each component with its field initialisers,
        /// its fields copied (an engine component's state, a script's public fields), arrays and
        /// lists element by element, and references inside the hierarchy pointed at their copies.
        /// </summary>
        internal static Object Copy(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            }
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            else copy.transform.localPosition = source.transform.position;
            // Awake runs here on every copied component, even in an inactive copy, while Unity
            // waits until the GameObject becomes active.
            foreach (Object o in map.Values.ToList()) if (o is Component c) Call(c, "Awake");
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform) CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            if (source is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // A script's private field marked SerializeField is not copied here, while
                    // Unity's Instantiate copies it.
                    if ((engineType || f.IsPublic) && !f.IsInitOnly) f.SetValue(copy, Remap(f.GetValue(source), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object c) ? c : o;
            if (value?.GetType().Namespace == "UnityEngine.Events") return Activator.CreateInstance(value.GetType()); // listeners added at run time are not copied
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }
}
