// Stand-in for the Unity engine's player loop: scenes, message order, frames, cloning and destruction; the host drives it through Engine's public calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        static readonly List<(float at, Object obj)> destroys = new List<(float, Object)>();
        static readonly List<(float at, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        static bool loading, inFrame, building;
        static string pendingScene;

        public static bool QuitRequested { get; internal set; }
        public static string CurrentScene { get; private set; }

        /// <summary>Raised when a scene has loaded and its objects are awake.</summary>
        public static event Action<string> SceneLoaded;

        /// <summary>The live root objects, the loaded scene's and the kept ones, oldest first.</summary>
        public static List<GameObject> Roots() { return objects.Where(o => InScene(o) && o.transform.parent == null).ToList(); }

        /// <summary>Registers a scene built by code; the first registered is index 0.</summary>
        public static void RegisterScene(string name, Action build)
        {
            if (!sceneOrder.Contains(name)) sceneOrder.Add(name);
            scenes[name] = build;
        }

        /// <summary>A prefab original: outside the scene, never found, updated or awoken.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.prefab = true;
            return go;
        }

        /// <summary>Forgets every object and all engine state, as a new start of the player would.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) { go.destroyed = true; go.components.ForEach(c => c.destroyed = true); }
            objects.Clear(); destroys.Clear(); invokes.Clear();
            loading = inFrame = building = false; pendingScene = null; CurrentScene = null; QuitRequested = false;
            Time.Reset(); Input.Reset(); PlayerPrefs.Reset();
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        internal static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
            if (inFrame) { pendingScene = name; return; }
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !Root(o).kept).ToList()) DestroyNow(go);
            CurrentScene = name;
            Time.timeSinceLevelLoad = 0;
            int first = objects.Count;
            building = true;
            scenes[name]();
            building = false;
            foreach (GameObject go in objects.Skip(first).ToList()) Refresh(go);
            foreach (GameObject go in objects.ToList()) Broadcast(go, "OnLevelWasLoaded", sceneOrder.IndexOf(name));
            SceneLoaded?.Invoke(name);
        }

        /// <summary>One frame: pending Starts, FixedUpdate (then the bodies move), Update, due Invokes, LateUpdate, end-of-frame destroys.</summary>
        public static void Frame()
        {
            inFrame = true;
            Input.BeginFrame();
            foreach (Behaviour b in Live()) if (b.on && !b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start", null); }
            // Runs FixedUpdate exactly once per Frame, unlike Unity, which may run it zero or
            // several times in a frame to keep its fixed timestep.
            Each("FixedUpdate");
            // Bodies move only by velocity times fixedDeltaTime, with no gravity, collisions,
            // turning from angularVelocity or collision messages, unlike Unity's 2D physics.
            foreach (Rigidbody2D body in objects.Where(Active).SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList()) body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
            Each("Update");
            foreach (var due in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (due.target) Call(due.target, due.method, null);
            }
            Each("LateUpdate");
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToList()) { destroys.Remove(d); DestroyNow(d.obj); }
            Time.Step();
            inFrame = false;
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadScene(s); }
        }

        static void Each(string message)
        {
            foreach (Behaviour b in Live()) if (b.on && b.started && b.isActiveAndEnabled) Call(b, message, null);
        }

        static IEnumerable<Behaviour> Live()
        {
            return objects.Where(InScene).SelectMany(o => o.components.OfType<Behaviour>()).ToList();
        }

        /// <summary>Sends a message to every component of the object; true if one had the method.</summary>
        public static bool Send(GameObject go, string method, object arg)
        {
            bool found = false;
            foreach (Component c in go.components.ToList()) found |= Call(c, method, arg);
            return found;
        }

        /// <summary>Sends a message to every live object in the scene, as OnApplicationPause is.</summary>
        public static void SendToAll(string method, object arg)
        {
            foreach (GameObject go in objects.Where(Active).ToList()) if (Active(go)) Broadcast(go, method, arg);
        }

        static void Broadcast(GameObject go, string method, object arg)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList()) if (b.on) Call(b, method, arg);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static bool Call(Component c, string method, object arg)
        {
            if (c.destroyed) return false;
            MethodInfo m = Find(c.GetType(), method);
            if (m == null) return false;
            int n = m.GetParameters().Length;
            try { m.Invoke(c, n == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            return true;
        }

        static MethodInfo Find(Type type, string method)
        {
            if (methods.TryGetValue((type, method), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1);
            return methods[(type, method)] = found;
        }

        internal static void Created(GameObject go) { objects.Add(go); }

        /// <summary>As Unity's serializer does, a serialized field of a plain class type is never left null.</summary>
        internal static void Deserialize(Component c)
        {
            for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f) && f.GetValue(c) == null && f.FieldType.IsClass && !f.FieldType.IsArray && f.FieldType != typeof(string) && !typeof(Object).IsAssignableFrom(f.FieldType))
                        f.SetValue(c, Activator.CreateInstance(f.FieldType, true));
        }

        internal static GameObject Root(Object obj)
        {
            Transform t = obj is Component c ? c.transform : ((GameObject)obj).transform;
            while (t.parent != null) t = t.parent;
            return t.gameObject;
        }

        static bool InScene(GameObject go) { return !go.destroyed && !Root(go).prefab; }

        static bool Active(GameObject go) { return InScene(go) && go.activeInHierarchy; }

        internal static void Walk(GameObject go, Action<GameObject> action)
        {
            action(go);
            foreach (Transform child in go.transform.children.ToList()) Walk(child.gameObject, action);
        }

        /// <summary>Sends Awake, OnEnable and OnDisable to the objects under go whose active state changed.</summary>
        internal static void Refresh(GameObject go)
        {
            if (building || go.destroyed) return;
            Walk(go, o =>
            {
                bool live = Active(o);
                foreach (Behaviour b in o.components.OfType<Behaviour>().ToList())
                {
                    if (b.destroyed) continue;
                    if (live && !b.awoken) { b.awoken = true; Call(b, "Awake", null); }
                    if (b.destroyed || o.destroyed) continue;
                    bool on = Active(o) && b.enabled;
                    if (on && !b.on) { b.on = true; Call(b, "OnEnable", null); }
                    else if (!on && b.on) { b.on = false; Call(b, "OnDisable", null); }
                }
            });
        }

        internal static Object[] FindAll(Type type)
        {
            List<Component> found = objects.Where(Active)
                .SelectMany(o => o.components).Where(c => !c.destroyed && type.IsInstanceOfType(c))
                .OrderByDescending(c => c.gameObject.id).ToList();
            Array array = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) array.SetValue(found[i], i);
            return (Object[])array;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (!ReferenceEquals(obj, null)) destroys.Add((Time.time + delay, obj));
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is Component comp)
            {
                Remove(comp);
                comp.gameObject.components.Remove(comp);
                return;
            }
            GameObject go = (GameObject)obj;
            List<GameObject> all = new List<GameObject>();
            Walk(go, all.Add);
            foreach (GameObject o in all) foreach (Component c in o.components.ToList()) Remove(c);
            foreach (GameObject o in all) { o.destroyed = true; objects.Remove(o); }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }

        static void Remove(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.on) { b.on = false; Call(b, "OnDisable", null); }
                if (b.awoken) Call(b, "OnDestroy", null);
            }
            c.destroyed = true;
        }

        internal static void Later(MonoBehaviour target, string method, float delay) { invokes.Add((Time.time + delay, target, method)); }

        /// <summary>Instantiate: clones the hierarchy, copies serialized fields, points inner references at the clones.</summary>
        internal static Object Clone(Object original)
        {
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy = CloneTree(source, null, map);
            building = wasBuilding;
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = source.transform.position;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            Refresh(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.active = source.active;
            copy.layer = source.layer;
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (Component c in source.components.Skip(1)) map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Transform ft)
            {
                Transform tt = (Transform)to;
                tt.localPosition = ft.localPosition; tt.localScale = ft.localScale; tt.eulerAngles = ft.eulerAngles;
                return;
            }
            if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0 || !CanSerialize(f.FieldType)) return false;
            return f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
        }

        static bool CanSerialize(Type t)
        {
            if (t.IsArray) return CanSerialize(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return CanSerialize(t.GetGenericArguments()[0]);
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || ((t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object inner) ? inner : o;
            Type type = value.GetType();
            if (type.IsValueType || value is string) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            object clone = Activator.CreateInstance(type, true);
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (Serialized(f)) f.SetValue(clone, CopyValue(f.GetValue(value), map));
            return clone;
        }
    }
}
