// Stand-in for the Unity engine (UnityEngine): Transform, RectTransform, RectTransformUtility and TextAsset.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    // Positions only: world position = parent's position + localPosition (no rotation).
    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Transform parent { get { return _parent; } set { SetParent(value, true); } }
        public Transform root { get { return _parent == null ? this : _parent.root; } }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            if (_parent != null)
                _parent.children.Remove(this);
            _parent = p;
            if (p != null)
                p.children.Add(this);
            if (worldPositionStays)
                position = world;
        }

        // A child by name, or a path of names ("a/b").
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.name == part) { next = c; break; }
                if (next == null)
                    return null;
                t = next;
            }
            return t;
        }

        /// <summary>
        /// Adds to localPosition, so the object moves by the same amount in world space; Unity's
        /// Translate without a Space argument moves along the object's own rotated axes.
        /// </summary>
        public void Translate(Vector3 translation) { localPosition += translation; }

        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        internal void TakePlaceOf(Transform old)
        {
            localPosition = old.localPosition;
            _parent = old._parent;
            if (_parent != null)
                _parent.children[_parent.children.IndexOf(old)] = this;
            foreach (Transform c in old.children)
            {
                c._parent = this;
                children.Add(c);
            }
            old.destroyed = true;
        }
    }

    // A UI object's transform; its position is in screen pixels.
    public class RectTransform : Transform { }

    public static class RectTransformUtility
    {
        // UI objects keep screen pixels: with no camera the point is its own screen point.
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? worldPoint : cam.WorldToScreenPoint(worldPoint);
        }
    }

    public class TextAsset : Object
    {
        readonly string _text;

        public TextAsset(string text) { _text = text; }

        public string text { get { return _text; } }
        public override string ToString() { return _text; }
    }
}
