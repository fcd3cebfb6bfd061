// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Builds the object model that the game relies on: each GameObject keeps a list of components
    /// with its Transform at the front. Creation, activation changes, messages, invokes and
    /// coroutines are passed on to Engine, which also answers the Find queries. Destroyed objects
    /// compare equal to null.
    /// </summary>
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal string objName = "";
        internal bool destroyed;

        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() { return objName; }
        internal virtual void SetName(string value) { objName = value; }
        internal virtual bool IsDestroyed() { return destroyed; }

        public int GetInstanceID() { return id; }

        // A destroyed object equals null and is false, as in Unity.
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.IsDestroyed(); }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o == null ? IsNull(this) : o is Object && this == (Object)o; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The rotation argument is dropped and only position is passed on, unlike Unity, which
            // applies the rotation to the copy as well.
            return (T)Engine.Instantiate(original, position);
        }

        // Takes effect at the end of the frame (the game destroys GameObjects only).
        public static void Destroy(Object obj) { Engine.Destroy((GameObject)obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
            // The flag goes on the root of the hierarchy even when target is a child, whereas
            // Unity only honours DontDestroyOnLoad for root objects and logs a warning otherwise.
            if (go != null)
                go.transform.root.gameObject.dontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            foreach (Component c in Engine.ActiveComponents(type))
                return c;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Component c in Engine.ActiveComponents(typeof(T)))
                found.Add((T)(Object)c);
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool template, dontDestroy, dying;
        Transform _transform;
        bool _active = true;

        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws when a tag that is not
        /// defined is assigned.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            objName = name;
            template = Engine.MakingTemplate;
            AttachTransform(new Transform());
            if (!template)
                Engine.live.Add(this);
        }

        // A copy made by Instantiate: no components yet.
        internal GameObject(GameObject source, bool template)
        {
            objName = source.objName;
            tag = source.tag;
            layer = source.layer;
            _active = source._active;
            this.template = template;
            if (!template)
                Engine.live.Add(this);
        }

        internal void AttachTransform(Transform t)
        {
            t.go = this;
            _transform = t;
            components.Insert(0, t);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy
        {
            get { return _active && !destroyed && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == _active)
                return;
            bool was = activeInHierarchy;
            _active = value;
            bool now = activeInHierarchy;
            if (template || destroyed)
                return;
            if (!was && now)
                Engine.Activate(this);
            else if (was && !now)
                Engine.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            if (c is Transform)
            {
                // A RectTransform takes the place of the plain Transform.
                Transform old = _transform;
                components.Remove(old);
                AttachTransform((Transform)c);
                ((Transform)c).TakePlaceOf(old);
                return c;
            }
            c.go = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c))
                    return c;
            return null;
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = _transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value); }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.ActiveObjects())
                if (go.tag == tag)
                    return go;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.ActiveObjects())
                if (go.tag == tag)
                    found.Add(go);
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        internal override string GetName() { return go.objName; }
        internal override void SetName(string value) { go.objName = value; }
        internal override bool IsDestroyed() { return destroyed || go == null || go.destroyed; }

        public bool CompareTag(string value) { return go.tag == value; }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awake, enableSent;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (value == _enabled)
                    return;
                _enabled = value;
                if (awake && !IsDestroyed() && go.activeInHierarchy)
                    Engine.EnabledChanged(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // A running coroutine: its iterator, which yields null (the next frame) or WaitForSeconds.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int resumeFrame;
        internal double resumeTime;
    }
}
