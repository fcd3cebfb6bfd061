// Stand-in for the Unity engine (UnityEngine): the frame loop, messages, scenes, prefabs and input feeding (host-facing).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Drives a headless imitation of Unity's player loop from host calls: Step, Run, Tap and Swipe
    /// each run whole frames of a fixed 1/60 second, feed touches to Input, and send Start,
    /// FixedUpdate, Update, OnGUI and other messages to scripts by reflection. Build and
    /// Instantiate run Awake and OnEnable at once or queue them until the outer Build returns.
    /// Destroy calls and scene loads wait in shared lists until Settle finds no frame, build, wake
    /// or load running, so they happen between frames. Registered scenes and prefabs are plain
    /// build callbacks, and each prefab is built once into a template object that Resources.Load
    /// returns.
    /// </summary>
    public static class Engine
    {
        internal const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> live = new List<GameObject>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<string, Action<GameObject>> prefabs = new Dictionary<string, Action<GameObject>>();
        static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
        internal static readonly string[] layers = new string[32];

        internal static int activeScene = -1, frame;
        internal static double time, levelStart;
        static int templateDepth, buildDepth, waking, pendingLoad = -1;
        static bool inFrame, loading;
        static readonly List<Component> pendingWake = new List<Component>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static Dictionary<long, Collider2D[]> contacts = new Dictionary<long, Collider2D[]>();

        // The buttons drawn by GUI.Button in the last OnGUI pass.
        public static readonly List<(Rect rect, string text)> GuiButtons = new List<(Rect rect, string text)>();

        static Engine()
        {
            // Only layers 2 and 9 are named here and every other slot starts null, unlike Unity,
            // where layer 0 is "Default" and several other built-in layers have names too.
            layers[2] = "Ignore Raycast"; layers[9] = "Monsters";
        }

        // ---- host-facing ----

        // Build index = registration order.
        public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        // The template is built at its first Resources.Load.
        public static void RegisterPrefab(string resourcePath, Action<GameObject> build) { prefabs[resourcePath] = build; }

        public static void SetLayerName(int layer, string name) { layers[layer] = name; }

        public static List<GameObject> Objects() { return new List<GameObject>(live); }

        // Runs build; Awake/OnEnable of what it adds run when it returns, in the order added.
        public static void Build(Action build)
        {
            buildDepth++;
            try { build(); }
            finally { buildDepth--; }
            if (buildDepth > 0)
                return;
            waking++;
            while (pendingWake.Count > 0)
            {
                Component[] wake = pendingWake.ToArray();
                pendingWake.Clear();
                foreach (Component c in wake)
                    Wake(c);
            }
            waking--;
            Settle();
        }

        public static void Step() { Frame(null); }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
                Frame(null);
        }

        // Screen pixels, origin bottom-left: a Began frame, then an Ended frame.
        public static void Tap(float x, float y)
        {
            Vector2 p = new Vector2(x, y);
            Frame(Touching(p, TouchPhase.Began));
            Frame(Touching(p, TouchPhase.Ended));
        }

        // Began at (x,y), 5 Moved frames to (x+dx,y+dy), Ended there.
        public static void Swipe(float x, float y, float dx, float dy)
        {
            Frame(Touching(new Vector2(x, y), TouchPhase.Began));
            for (int i = 1; i <= 5; i++)
                Frame(Touching(new Vector2(x + dx * i / 5, y + dy * i / 5), TouchPhase.Moved));
            Frame(Touching(new Vector2(x + dx, y + dy), TouchPhase.Ended));
        }

        static Touch[] Touching(Vector2 p, TouchPhase phase)
        {
            Touch t = new Touch();
            t.fingerId = 0;
            t.position = p;
            t.phase = phase;
            return new Touch[] { t };
        }

        // ---- the frame ----

        static void Frame(Touch[] input)
        {
            inFrame = true;
            frame++;
            time = frame / 60.0;
            Input.Feed(input);

            foreach (MonoBehaviour mb in Behaviours())
                if (Runs(mb))
                    StartOnce(mb);
            foreach (MonoBehaviour mb in Behaviours())
                Message(mb, "FixedUpdate");
            PhysicsStep();
            foreach (MonoBehaviour mb in Behaviours())
                Message(mb, "Update");
            // No LateUpdate is sent anywhere in this loop, unlike Unity, which calls LateUpdate
            // every frame after Update.
            RunInvokes();
            RunCoroutines();
            GuiButtons.Clear();
            // OnGUI runs once per frame here, while Unity may call it several times a frame, once
            // for each GUI event such as layout and repaint.
            foreach (MonoBehaviour mb in Behaviours())
                Message(mb, "OnGUI");

            inFrame = false;
            Settle();
        }

        // What is left over when nothing is running: pending destroys, then a requested scene load.
        static void Settle()
        {
            if (inFrame || buildDepth > 0 || waking > 0 || loading)
                return;
            FlushDestroys();
            if (pendingLoad >= 0)
            {
                int index = pendingLoad;
                pendingLoad = -1;
                LoadNow(index);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in live)
                foreach (Component c in go.components)
                    if (c is MonoBehaviour)
                        all.Add((MonoBehaviour)c);
            return all;
        }

        static bool Runs(Behaviour b) { return b.awake && b.enabled && !b.IsDestroyed() && b.go.activeInHierarchy; }

        static void StartOnce(MonoBehaviour mb)
        {
            if (mb.started)
                return;
            mb.started = true;
            Send(mb, "Start", null, false);
        }

        // A per-frame message: Start first if it has not run yet.
        static void Message(MonoBehaviour mb, string name)
        {
            if (!Runs(mb) || Find(mb.GetType(), name, null, false) == null)
                return;
            StartOnce(mb);
            if (Runs(mb))
                Send(mb, name, null, false);
        }

        // ---- messages by name ----

        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        // A method of the script (public or not, base classes too) taking the argument, or none.
        static MethodInfo Find(Type type, string name, object arg, bool hasArg)
        {
            string key = type.FullName + "|" + name + "|" + (hasArg ? (arg == null ? "null" : arg.GetType().FullName) : "");
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
                return found;
            MethodInfo none = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name)
                        continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 && none == null)
                        none = m;
                    else if (hasArg && ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg)))
                    {
                        found = m;
                        break;
                    }
                }
            if (found == null)
                found = none;
            methods[key] = found;
            return found;
        }

        // Calls the message if the script has it; an exception is logged and the loop goes on.
        static bool Send(MonoBehaviour mb, string name, object arg, bool hasArg)
        {
            MethodInfo m = Find(mb.GetType(), name, arg, hasArg);
            if (m == null)
                return false;
            try
            {
                m.Invoke(mb, m.GetParameters().Length == 1 ? new object[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Report(mb.GetType().Name + "." + name, e.InnerException);
            }
            return true;
        }

        static void Report(string where, Exception e)
        {
            Console.WriteLine("[exception] " + where + ": " + e.Message.Replace('\n', ' '));
            Console.Out.Flush();
            Console.Error.WriteLine(e);
        }

        internal static void SendMessage(GameObject go, string name, object arg)
        {
            if (!go.activeInHierarchy)
                return;
            bool received = false;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && !c.IsDestroyed())
                    received |= Send((MonoBehaviour)c, name, arg, true);
            if (!received)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        static void SendToAll(GameObject go, string name, object arg)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && !c.IsDestroyed())
                    Send((MonoBehaviour)c, name, arg, true);
        }

        // ---- activation ----

        internal static bool MakingTemplate { get { return templateDepth > 0; } }

        internal static void Added(Component c)
        {
            if (c.go.template)
                return;
            if (buildDepth > 0)
                pendingWake.Add(c);
            else if (c.go.activeInHierarchy)
                Wake(c);
        }

        // Awake then OnEnable, component by component, parents first.
        internal static void Activate(GameObject go)
        {
            List<Component> all = new List<Component>();
            Collect(go, all, true);
            foreach (Component c in all)
            {
                if (buildDepth > 0)
                {
                    if (!pendingWake.Contains(c))
                        pendingWake.Add(c);
                }
                else
                    Wake(c);
            }
        }

        static void Collect(GameObject go, List<Component> into, bool activeOnly)
        {
            into.AddRange(go.components);
            foreach (Transform child in go.transform.children.ToArray())
                if (!activeOnly || child.gameObject.activeSelf)
                    Collect(child.gameObject, into, activeOnly);
        }

        static void Wake(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || b.IsDestroyed() || !b.go.activeInHierarchy)
                return;
            if (!b.awake)
            {
                b.awake = true;
                if (b is MonoBehaviour)
                    Send((MonoBehaviour)b, "Awake", null, false);
            }
            if (b.enabled && !b.enableSent && !b.IsDestroyed() && b.go.activeInHierarchy)
            {
                b.enableSent = true;
                if (b is MonoBehaviour)
                    Send((MonoBehaviour)b, "OnEnable", null, false);
            }
        }

        // OnDisable for what was enabled; the coroutines of the object stop.
        internal static void Deactivate(GameObject go)
        {
            List<Component> all = new List<Component>();
            Collect(go, all, true);
            foreach (Component c in all)
            {
                Disable(c as Behaviour);
                foreach (Coroutine co in coroutines)
                    if (co.owner == c)
                        co.done = true;
            }
        }

        static void Disable(Behaviour b)
        {
            if (b == null || !b.enableSent)
                return;
            b.enableSent = false;
            if (b is MonoBehaviour)
                Send((MonoBehaviour)b, "OnDisable", null, false);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.enabled)
                Wake(b);
            else
                Disable(b);
        }

        // ---- instantiate and destroy ----

        internal static Object Instantiate(Object original, Vector3 position)
        {
            GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
            if (source == null)
                return null;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Clone(source, map, MakingTemplate);
            copy.objName = source.objName + "(Clone)";
            copy.transform.position = position;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Value is Component && !(pair.Value is Transform))
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
            if (!copy.template && copy.activeInHierarchy)
                Activate(copy);
            return map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map, bool template)
        {
            GameObject go = new GameObject(source, template);
            map[source] = go;
            foreach (Component c in source.components)
            {
                if (c.destroyed)
                    continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                map[c] = copy;
                if (c is Transform)
                {
                    go.AttachTransform((Transform)copy);
                    ((Transform)copy).localPosition = ((Transform)c).localPosition;
                    continue;
                }
                copy.go = go;
                go.components.Add(copy);
                if (c is Behaviour)
                    ((Behaviour)copy).enabled = ((Behaviour)c).enabled;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform t = Clone(child.gameObject, map, template).transform;
                t._parent = go.transform;
                go.transform.children.Add(t);
            }
            return go;
        }

        static readonly Type[] coreTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

        // Unity's rule: public or [SerializeField] fields are copied (references into the copied hierarchy
        // remapped, arrays copied); the rest keep the values a new instance has.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); Array.IndexOf(coreTypes, t) < 0; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType))
                        continue;
                    object v = f.GetValue(from);
                    if (v is Array)
                    {
                        Array a = (Array)((Array)v).Clone();
                        for (int i = 0; i < a.Length; i++)
                            a.SetValue(Remap(a.GetValue(i), map), i);
                        f.SetValue(to, a);
                    }
                    else if (v == null || v is Object || v is string || f.FieldType.IsValueType || v.GetType().IsDefined(typeof(SerializableAttribute), false))
                        f.SetValue(to, Remap(v, map));
                }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            Object copy;
            return v is Object && map.TryGetValue((Object)v, out copy) ? copy : v;
        }

        internal static void Destroy(GameObject obj)
        {
            if (obj == null)
                return;
            doomed.Add(obj);
            Settle();
        }

        static void FlushDestroys()
        {
            foreach (GameObject go in doomed.ToArray())
            {
                doomed.Remove(go);
                DestroyNow(go);
            }
        }

        static void DestroyNow(GameObject root)
        {
            if (root.destroyed || root.dying)
                return;
            List<Component> all = new List<Component>(), active = new List<Component>();
            Collect(root, all, false);
            if (root.activeInHierarchy)
                Collect(root, active, true);
            foreach (Component c in all)
                c.go.dying = true;
            foreach (Component c in active)
                Disable(c as Behaviour);
            foreach (Component c in all)
                if (c is MonoBehaviour && ((MonoBehaviour)c).awake && !c.destroyed)
                    Send((MonoBehaviour)c, "OnDestroy", null, false);
            foreach (Component c in all)
            {
                c.destroyed = true;
                if (!c.go.destroyed)
                {
                    c.go.destroyed = true;
                    live.Remove(c.go);
                }
            }
            if (root.transform._parent != null)
                root.transform._parent.children.Remove(root.transform);
        }

        // ---- lookups ----

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            foreach (GameObject go in live.ToArray())
                if (!go.dying && go.activeInHierarchy)
                    yield return go;
        }

        internal static IEnumerable<Component> ActiveComponents(Type type)
        {
            foreach (GameObject go in ActiveObjects())
                foreach (Component c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c))
                        yield return c;
        }

        internal static GameObject Template(string path)
        {
            GameObject t;
            Action<GameObject> build;
            if (templates.TryGetValue(path, out t) || !prefabs.TryGetValue(path, out build))
                return t;
            templateDepth++;
            try
            {
                t = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
                templates[path] = t;
                build(t);
            }
            finally { templateDepth--; }
            return t;
        }

        // ---- invokes and coroutines ----

        sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float rate;
            public bool done;
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float rate)
        {
            Invocation inv = new Invocation();
            inv.owner = mb;
            inv.method = method;
            inv.due = time + delay;
            inv.rate = rate;
            invokes.Add(inv);
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            foreach (Invocation inv in invokes)
                if (ReferenceEquals(inv.owner, mb) && inv.method == method)
                    inv.done = true;
        }

        // Invokes go on while the script is disabled, not while its object is inactive.
        static void RunInvokes()
        {
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.done || inv.due > time + 1e-6)
                    continue;
                if (inv.owner.IsDestroyed())
                {
                    inv.done = true;
                    continue;
                }
                if (!inv.owner.go.activeInHierarchy)
                    continue;
                if (inv.rate < 0)
                    inv.done = true;
                else
                    inv.due = Math.Max(inv.due + inv.rate, time);
                if (!Send(inv.owner, inv.method, null, false))
                    Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
            }
            invokes.RemoveAll(i => i.done);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (!mb.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.owner = mb;
            co.routine = routine;
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        // Runs the coroutine to its next yield: null = next frame, or WaitForSeconds.
        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e)
            {
                string n = co.routine.GetType().Name;
                int end = n.IndexOf('>');
                Report(co.owner.GetType().Name + "." + (n.StartsWith("<") && end > 0 ? n.Substring(1, end - 1) : n), e);
                co.done = true;
                return;
            }
            // Any yielded value other than WaitForSeconds just resumes on the next frame,
            // including a nested Coroutine, WaitForEndOfFrame or WaitForFixedUpdate, unlike Unity,
            // which waits for that coroutine to finish or for the matching point in the frame.
            if (!more)
                co.done = true;
            else if (co.routine.Current is WaitForSeconds)
                co.resumeTime = time + ((WaitForSeconds)co.routine.Current).seconds;
            else
                co.resumeFrame = frame + 1;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done)
                    continue;
                if (co.owner.IsDestroyed() || !co.owner.go.activeInHierarchy)
                {
                    co.done = true;
                    continue;
                }
                if (frame < co.resumeFrame || co.resumeTime > time + 1e-6)
                    continue;
                Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- 2-D physics step: bodies move by their velocity, then trigger enter and exit ----

        static void PhysicsStep()
        {
            // Bodies move only by the velocity they were given, with no gravity, drag or collision
            // response, unlike Unity's 2-D physics.
            foreach (Component c in ActiveComponents(typeof(Rigidbody2D)))
                c.transform.position += (Vector3)(((Rigidbody2D)c).velocity * FrameTime);

            List<Collider2D> cols = Colliders();
            Dictionary<long, Collider2D[]> now = new Dictionary<long, Collider2D[]>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    // A trigger pair counts here even when neither collider has a Rigidbody2D,
                    // whereas Unity's 2-D physics needs a Rigidbody2D on at least one side before
                    // it reports a trigger.
                    if ((a.isTrigger || b.isTrigger) && a.go != b.go && !SameBody(a, b) && a.Overlaps(b))
                        now[Key(a, b)] = new Collider2D[] { a, b };
                }
            foreach (KeyValuePair<long, Collider2D[]> p in contacts)
                if (!now.ContainsKey(p.Key))
                    Trigger(p.Value, "OnTriggerExit2D");
            // Only enter and exit are sent, with no OnTriggerStay2D on each step and no
            // OnCollisionEnter2D family for solid colliders, both of which Unity sends.
            foreach (KeyValuePair<long, Collider2D[]> p in now)
                if (!contacts.ContainsKey(p.Key))
                    Trigger(p.Value, "OnTriggerEnter2D");
            contacts = now;
        }

        // Enabled colliders of active objects.
        internal static List<Collider2D> Colliders()
        {
            List<Collider2D> cols = new List<Collider2D>();
            foreach (Component c in ActiveComponents(typeof(Collider2D)))
                if (((Collider2D)c).enabled)
                    cols.Add((Collider2D)c);
            return cols;
        }

        static bool SameBody(Collider2D a, Collider2D b)
        {
            Rigidbody2D ra = a.GetComponentInParent<Rigidbody2D>();
            return ra != null && ra == b.GetComponentInParent<Rigidbody2D>();
        }

        static long Key(Collider2D a, Collider2D b)
        {
            int x = Math.Min(a.id, b.id), y = Math.Max(a.id, b.id);
            return ((long)x << 32) | (uint)y;
        }

        static void Trigger(Collider2D[] pair, string message)
        {
            for (int i = 0; i < 2; i++)
            {
                Collider2D self = pair[i], other = pair[1 - i];
                if (!self.IsDestroyed() && self.go.activeInHierarchy)
                    SendToAll(self.go, message, other);
            }
        }

        // ---- scenes ----

        internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].Key : ""; }

        // By name, by path ("_Scenes/Main": its last segment) or by build index.
        internal static void LoadScene(string name)
        {
            string last = name.Substring(name.LastIndexOf('/') + 1);
            for (int i = 0; i < scenes.Count; i++)
                if (scenes[i].Key == name || scenes[i].Key == last)
                {
                    LoadScene(i);
                    return;
                }
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
        }

        internal static void LoadScene(int index)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded");
                return;
            }
            // Outside a frame, build or load, the scene is built before this call returns, whereas
            // Unity's LoadScene never finishes inside the call itself.
            pendingLoad = index;
            Settle();
        }

        // Destroys what is not kept, builds the scene, then OnLevelWasLoaded to every script.
        static void LoadNow(int index)
        {
            loading = true;
            FlushDestroys();
            foreach (GameObject go in live.ToArray())
                if (go.transform.parent == null && !go.dontDestroy)
                    DestroyNow(go);
            activeScene = index;
            levelStart = time;
            Build(scenes[index].Value);
            FlushDestroys();
            foreach (GameObject go in ActiveObjects())
                SendToAll(go, "OnLevelWasLoaded", index);
            loading = false;
            Settle();
        }
    }
}
