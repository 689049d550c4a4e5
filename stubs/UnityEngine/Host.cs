// Plain stand-in of the Unity engine: Host, the driver of the scene (used by stubs/Player, tests and examples).
// It keeps the scene's objects, runs the script messages (Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate,
// OnDisable, OnDestroy) found by name through reflection, the Invokes, the coroutines and Destroy, and makes the
// blank placeholders that stand for the parts of the unwritten scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string PrefsFile = "player.prefs";
        public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
        public static string DeviceId = "000000000000000";
        public static string Battery = "80";
        public static string Wifi = "3";
        public static int ScreenWidth = 1280, ScreenHeight = 720;
        public static TextWriter Out = Console.Out;
        public static bool QuitRequested;

        private const int ArrayLength = 12;
        private const int MaxFillDepth = 4;
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float rate;
        }

        private class PendingDestroy
        {
            public Object target;
            public float due;
        }

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
        private static readonly List<MonoBehaviour> recorded = new List<MonoBehaviour>();
        private static readonly Dictionary<(Type, string, bool), MethodInfo> methodCache = new Dictionary<(Type, string, bool), MethodInfo>();
        private static readonly List<Type> filling = new List<Type>();
        private static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static bool building;
        internal static int frameCount;
        internal static Stopwatch clock = Stopwatch.StartNew();

        /// <summary>Unloads the scene as Unity does (OnDisable and OnDestroy of the live scripts), then empties it.</summary>
        public static void Reset()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.awoken)
                {
                    if (mb.enabledRaw && mb.gameObject.activeInHierarchy)
                    {
                        CallMethod(mb, "OnDisable", null);
                    }
                    CallMethod(mb, "OnDestroy", null);
                }
            }
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            recorded.Clear();
            pendingKeys.Clear();
            keysDown.Clear();
            building = false;
            frameCount = 0;
            Time.time = 0f;
            Time.deltaTime = 0f;
            clock = Stopwatch.StartNew();
            QuitRequested = false;
            PlayerPrefs.Drop();
            Resources.Drop();
        }

        public static void BeginScene()
        {
            building = true;
            recorded.Clear();
        }

        public static void EndScene()
        {
            building = false;
            MonoBehaviour[] list = recorded.ToArray();
            recorded.Clear();
            foreach (MonoBehaviour mb in list)
            {
                if (!mb.destroyed)
                {
                    FillFields(mb);
                }
            }
            foreach (MonoBehaviour mb in list)
            {
                if (!mb.destroyed && !mb.awoken)
                {
                    Wake(mb);
                }
            }
        }

        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            keysDown = pendingKeys;
            pendingKeys = new HashSet<KeyCode>();

            MonoBehaviour[] list = behaviours.ToArray();
            foreach (MonoBehaviour mb in list)
            {
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    IEnumerator routine = CallMethod(mb, "Start", null) as IEnumerator;
                    if (routine != null)
                    {
                        StartCoroutine(mb, routine, "Start");
                    }
                }
            }
            // FixedUpdate runs exactly once per frame, after Update, whatever deltaTime is; Unity
            // calls it on its fixed timestep, zero or more times per frame, before Update.
            RunAll(list, "Update");
            RunAll(list, "FixedUpdate");
            RunAll(list, "LateUpdate");
            RunInvokes();
            // Coroutines resume after LateUpdate here, so a routine that yields null sees
            // LateUpdate before it continues; Unity resumes such coroutines after Update and
            // before LateUpdate.
            RunCoroutines();
            RunDestroys();
            keysDown.Clear();
        }

        internal static void SendToAll(string message, object value)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.destroyed && mb.awoken)
                {
                    CallMethod(mb, message, value);
                }
            }
        }

        public static void PressKey(KeyCode key)
        {
            pendingKeys.Add(key);
        }

        public static IEnumerable<GameObject> AllObjects
        {
            get { return objects.FindAll(go => !go.destroyed); }
        }

        internal static GameObject FindOrMake(string path)
        {
            string[] steps = path.TrimStart('/').Split('/');
            GameObject go = FindByName(steps[0]);
            if (go == null)
            {
                go = new GameObject(steps[0]);
                go.isPlaceholder = true;
            }
            if (steps.Length == 1)
            {
                return go;
            }
            return go.transform.Find(string.Join("/", steps, 1, steps.Length - 1)).gameObject;
        }

        private static GameObject FindByName(string name)
        {
            GameObject inactive = null;
            foreach (GameObject go in objects)
            {
                if (go.name == name && !go.destroyed)
                {
                    if (go.activeInHierarchy)
                    {
                        return go;
                    }
                    if (inactive == null)
                    {
                        inactive = go;
                    }
                }
            }
            return inactive;
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static IEnumerable<Component> AllComponents()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed)
                {
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.destroyed)
                    {
                        yield return c;
                    }
                }
            }
        }

        private static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.awoken && mb.enabledRaw && mb.gameObject.activeInHierarchy;
        }

        private static void RunAll(MonoBehaviour[] list, string message)
        {
            foreach (MonoBehaviour mb in list)
            {
                if (mb.started && Runs(mb))
                {
                    CallMethod(mb, message, null);
                }
            }
        }

        // ---- components ----

        internal static Component AddComponent(GameObject go, Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type needed in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (needed != null && !HasComponent(go, needed))
                    {
                        AddComponent(go, BlankType(needed) ?? needed);
                    }
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = go;
            go.components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && go.inScene)
            {
                behaviours.Add(mb);
                if (building)
                {
                    recorded.Add(mb);
                }
                else
                {
                    FillFields(mb);
                    Wake(mb);
                }
            }
            return c;
        }

        private static bool HasComponent(GameObject go, Type type)
        {
            foreach (Component c in go.components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The type that a blank component of the asked type is made of; null when none can be made.</summary>
        internal static Type BlankType(Type type)
        {
            if (type == typeof(Collider))
            {
                return typeof(BoxCollider);
            }
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Component)
                || type == typeof(Behaviour) || type == typeof(MonoBehaviour) || type == typeof(Transform))
            {
                return null;
            }
            return type;
        }

        private static void Wake(MonoBehaviour mb)
        {
            mb.awoken = true;
            CallMethod(mb, "Awake", null);
            if (!mb.destroyed && mb.enabledRaw && mb.gameObject.activeInHierarchy)
            {
                CallMethod(mb, "OnEnable", null);
            }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.awoken && mb.enabledRaw && !mb.destroyed)
                {
                    if (!nowActive)
                    {
                        StopCoroutines(mb, null);
                    }
                    CallMethod(mb, nowActive ? "OnEnable" : "OnDisable", null);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    ActiveChanged(child.gameObject, nowActive);
                }
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb, bool value)
        {
            if (mb.awoken && !mb.destroyed)
            {
                CallMethod(mb, value ? "OnEnable" : "OnDisable", null);
            }
        }

        // ---- blank placeholders ----

        private static bool IsSceneRef(Type t)
        {
            return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
        }

        /// <summary>A script of the game itself (not of the engine or of NGUI): a single field of its type gets the
        /// scene's instance (one the Player put on a scene object), when there is one.</summary>
        private static bool IsSceneScript(Type t)
        {
            return typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly != typeof(Host).Assembly
                && t.Assembly.GetName().Name != "NGUI";
        }

        /// <summary>
        /// Unlike Unity, which leaves unassigned inspector references null, each public GameObject
        /// or Component field that is still null here gets a placeholder child, or an existing
        /// scene script. A null string[] becomes 12 empty strings, where Unity would give an empty
        /// array.
        /// </summary>
        private static void FillFields(MonoBehaviour mb)
        {
            if (filling.Count >= MaxFillDepth)
            {
                return;
            }
            filling.Add(mb.GetType());
            try
            {
                foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || f.DeclaringType.Assembly == typeof(Host).Assembly
                        || f.IsDefined(typeof(HideInInspector), true))
                    {
                        continue;
                    }
                    Type ft = f.FieldType;
                    object value = f.GetValue(mb);
                    if (ft == typeof(string[]))
                    {
                        if (value == null)
                        {
                            string[] blank = new string[ArrayLength];
                            for (int i = 0; i < blank.Length; i++)
                            {
                                blank[i] = string.Empty;
                            }
                            f.SetValue(mb, blank);
                        }
                    }
                    else if (ft.IsArray && IsSceneRef(ft.GetElementType()))
                    {
                        Type elem = ft.GetElementType();
                        if (filling.Contains(elem))
                        {
                            continue;
                        }
                        Array arr = value as Array;
                        if (arr == null || arr.Length == 0)
                        {
                            arr = Array.CreateInstance(elem, ArrayLength);
                        }
                        for (int i = 0; i < arr.Length; i++)
                        {
                            if ((arr.GetValue(i) as Object) == null)
                            {
                                arr.SetValue(MakeRef(mb, elem, f.Name + i, false), i);
                            }
                        }
                        f.SetValue(mb, arr);
                    }
                    else if (IsSceneRef(ft) && (value as Object) == null && !filling.Contains(ft))
                    {
                        f.SetValue(mb, MakeRef(mb, ft, f.Name, true));
                    }
                }
            }
            finally
            {
                filling.RemoveAt(filling.Count - 1);
            }
        }

        private static object MakeRef(MonoBehaviour mb, Type type, string name, bool shared)
        {
            if (shared && IsSceneScript(type))
            {
                foreach (Component c in AllComponents())
                {
                    if (type.IsInstanceOfType(c) && !c.gameObject.isPlaceholder)
                    {
                        return c;
                    }
                }
            }
            Transform t = mb.transform.FindDirect(name);
            if (t == null)
            {
                GameObject child = new GameObject(name, mb.gameObject.inScene);
                child.isPlaceholder = true;
                child.transform.SetParent(mb.transform, false);
                t = child.transform;
            }
            if (type == typeof(GameObject))
            {
                return t.gameObject;
            }
            if (type == typeof(Transform))
            {
                return t;
            }
            return t.gameObject.GetComponent(type);
        }

        // ---- messages ----

        private static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            (Type, string, bool) key = (type, name, withArg);
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found))
            {
                return found;
            }
            MethodInfo fallback = null;
            for (Type t = type; t != null && found == null && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(AnyInstance))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    int count = m.GetParameters().Length;
                    if (count == (withArg ? 1 : 0))
                    {
                        found = m;
                        break;
                    }
                    if (count <= 1 && fallback == null)
                    {
                        fallback = m;
                    }
                }
            }
            found = found ?? fallback;
            methodCache[key] = found;
            return found;
        }

        private static object Invoke(MethodInfo m, object target, object value)
        {
            object[] args = null;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                args = new object[] { value == null && pt.IsValueType ? Activator.CreateInstance(pt) : value };
            }
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                LogException(e);
            }
            return null;
        }

        /// <summary>Calls the method of that name (private too) with no argument or the given one; null when absent.</summary>
        internal static object CallMethod(Component c, string name, object value)
        {
            MethodInfo m = FindMethod(c.GetType(), name, value != null);
            return m == null ? null : Invoke(m, c, value);
        }

        /// <summary>SendMessage to one component: true when it has the method.</summary>
        internal static bool CallMessage(Component c, string name, object value)
        {
            MethodInfo m = FindMethod(c.GetType(), name, value != null);
            if (m == null)
            {
                return false;
            }
            Invoke(m, c, value);
            return true;
        }

        internal static void LogException(Exception e)
        {
            string at = e.StackTrace == null ? string.Empty : e.StackTrace.Split('\n')[0].Trim();
            Debug.Write("Exception: " + e.GetType().FullName + ": " + e.Message + (at.Length > 0 ? " (" + at + ")" : string.Empty));
        }

        // ---- invokes ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            Invocation inv = new Invocation();
            inv.owner = owner;
            inv.method = method;
            inv.due = Time.time + time;
            inv.rate = rate;
            invokes.Add(inv);
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Exists(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        private static void RunInvokes()
        {
            foreach (Invocation inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv))
                {
                    continue;
                }
                if (inv.owner.destroyed)
                {
                    invokes.Remove(inv);
                    continue;
                }
                if (inv.due > Time.time)
                {
                    continue;
                }
                if (inv.rate > 0f)
                {
                    inv.due += inv.rate;
                }
                else
                {
                    invokes.Remove(inv);
                }
                CallMethod(inv.owner, inv.method, null);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.name = name;
            co.stack.Push(routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == (object)owner && (name == null || co.name == name))
                {
                    co.done = true;
                }
            }
        }

        private static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    LogException(e);
                    co.done = true;
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        co.done = true;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator)
                {
                    co.stack.Push((IEnumerator)current);
                    continue;
                }
                co.wait = current;
                co.resumeFrame = frameCount + 1;
                WaitForSeconds w = current as WaitForSeconds;
                if (w != null)
                {
                    co.resumeTime = Time.time + w.seconds;
                }
                return;
            }
        }

        private static bool Ready(Coroutine co)
        {
            if (frameCount < co.resumeFrame)
            {
                return false;
            }
            if (co.wait is WaitForSeconds)
            {
                return Time.time >= co.resumeTime;
            }
            if (co.wait is Coroutine)
            {
                return ((Coroutine)co.wait).done;
            }
            if (co.wait is WWW)
            {
                return ((WWW)co.wait).isDone;
            }
            // Any other yielded value, including a WaitForEndOfFrame or WaitForFixedUpdate, is
            // treated like null and resumes in the next frame's pass; Unity resumes
            // WaitForEndOfFrame at the end of the same frame.
            return true;
        }

        private static void RunCoroutines()
        {
            List<Coroutine> waiting = new List<Coroutine>();
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                }
                if (co.done)
                {
                    continue;
                }
                if (Ready(co))
                {
                    Step(co);
                }
                else if (co.wait is Coroutine)
                {
                    waiting.Add(co);
                }
            }
            // one that waits for a coroutine that ended later in this pass goes on in this frame
            foreach (Coroutine co in waiting)
            {
                if (!co.done && Ready(co))
                {
                    Step(co);
                }
            }
            coroutines.RemoveAll(co => co.done);
        }

        // ---- destroy and instantiate ----

        internal static void Destroy(Object obj, float t)
        {
            if ((object)obj == null)
            {
                return;
            }
            PendingDestroy d = new PendingDestroy();
            d.target = obj;
            d.due = Time.time + t;
            destroys.Add(d);
        }

        private static void RunDestroys()
        {
            foreach (PendingDestroy d in destroys.ToArray())
            {
                if (d.due <= Time.time)
                {
                    destroys.Remove(d);
                    DestroyNow(d.target);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToArray())
                {
                    DestroyComponent(c, active);
                }
                go.transform.Unlink();
                go.destroyed = true;
                objects.Remove(go);
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                // Destroying a Transform is silently ignored here, whereas Unity logs an error
                // that the transform component may not be destroyed.
                if (!(comp is Transform))
                {
                    DestroyComponent(comp, comp.gameObject.activeInHierarchy);
                    comp.gameObject.components.Remove(comp);
                }
                return;
            }
            obj.destroyed = true;
        }

        private static void DestroyComponent(Component c, bool active)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && mb.awoken)
            {
                if (active && mb.enabledRaw)
                {
                    CallMethod(mb, "OnDisable", null);
                }
                CallMethod(mb, "OnDestroy", null);
            }
            c.destroyed = true;
            if (mb != null)
            {
                behaviours.Remove(mb);
                invokes.RemoveAll(i => i.owner == (object)mb);
                StopCoroutines(mb, null);
            }
        }

        /// <summary>An active placeholder copy of the object's tree in the scene; fields copied shallowly,
        /// references inside the tree pointing at the copies.</summary>
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject;
            if (source == null && original is Component)
            {
                source = ((Component)original).gameObject;
            }
            if (source == null)
            {
                Object copy = original.Copy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            List<KeyValuePair<Component, Component>> made = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(source, map, made);
            root.name = source.name + "(Clone)";
            // The clone is always activated, even when the original was inactive; Unity's
            // Instantiate keeps the original's active state, so an inactive prefab gives an
            // inactive copy.
            root.SetActive(true);
            if (position.HasValue)
            {
                root.transform.position = position.Value;
                root.transform.rotation = rotation.Value;
            }
            foreach (KeyValuePair<Component, Component> pair in made)
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            foreach (KeyValuePair<Component, Component> pair in made)
            {
                MonoBehaviour mb = pair.Value as MonoBehaviour;
                if (mb != null)
                {
                    behaviours.Add(mb);
                    if (building)
                    {
                        recorded.Add(mb);
                    }
                }
            }
            if (!building)
            {
                foreach (KeyValuePair<Component, Component> pair in made)
                {
                    MonoBehaviour mb = pair.Value as MonoBehaviour;
                    if (mb != null && !mb.destroyed)
                    {
                        FillFields(mb);
                        Wake(mb);
                    }
                }
            }
            object result;
            map.TryGetValue(original, out result);
            return (Object)result;
        }

        private static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> made)
        {
            GameObject go = new GameObject(source.name, true);
            go.isPlaceholder = true;
            go.layer = source.layer;
            go.tag = source.tag;
            go.SetActive(source.activeSelf);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.owner = go;
                go.components.Add(copy);
                map[c] = copy;
                made.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map, made);
                childCopy.transform.SetParent(go.transform, false);
            }
            return go;
        }

        private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour))
                {
                    continue;
                }
                // Every instance field is copied, private and non-serialized ones too, and objects
                // outside the cloned tree such as lists stay shared between original and copy;
                // Unity clones through serialization, so non-serialized fields start at their
                // defaults and serialized lists are separate copies.
                foreach (FieldInfo f in t.GetFields(AnyInstance))
                {
                    if (f.IsStatic)
                    {
                        continue;
                    }
                    object value = f.GetValue(from);
                    object mapped;
                    if (value != null && map.TryGetValue(value, out mapped))
                    {
                        value = mapped;
                    }
                    else if (value is Array && IsSceneRef(value.GetType().GetElementType()))
                    {
                        Array arr = (Array)((Array)value).Clone();
                        for (int i = 0; i < arr.Length; i++)
                        {
                            object item = arr.GetValue(i);
                            if (item != null && map.TryGetValue(item, out mapped))
                            {
                                arr.SetValue(mapped, i);
                            }
                        }
                        value = arr;
                    }
                    f.SetValue(to, value);
                }
            }
            Behaviour b = from as Behaviour;
            if (b != null)
            {
                ((Behaviour)to).enabledInit(b.enabledRaw);
            }
        }
    }
}
