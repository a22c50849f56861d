// Stand-in for the Unity engine: Transform and RectTransform (a plain hierarchy with local/world positions).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> _children = new List<Transform>();
        internal Transform _parent;
        Vector3 _localPosition, _localScale = Vector3.one;
        Quaternion _localRotation = Quaternion.identity;
        public bool hasChanged;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }
        public int childCount { get { return _children.Count; } }
        /// <summary>A placeholder (missing art) has whatever children the code indexes: new ones are made up to the index.</summary>
        public Transform GetChild(int index)
        {
            if (gameObject._placeholder)
                while (_children.Count <= index) Host.NewPlaceholder(_children.Count.ToString(), this);
            return _children[index];
        }
        public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == _parent) return;
            var go = gameObject;
            var before = Host.ActiveTree(go);
            Vector3 wp = position; Vector3 ws = lossyScale;
            if (_parent != null) _parent._children.Remove(this);
            else Host.UnregisterRoot(go);
            _parent = ReferenceEquals(p, null) || p._destroyed ? null : p;
            if (_parent != null) _parent._children.Add(this);
            else if (!go._isAsset) Host.RegisterRoot(go);
            if (_parent != null && !_parent.gameObject._isAsset && go._isAsset) Host.MarkScene(go);
            // Only position is restored when worldPositionStays is true, and rotation and scale
            // keep their local values; Unity keeps world rotation and scale as well.
            if (worldPositionStays) { position = wp; }
            Host.ActivationChanged(go, before);
        }

        /// <summary>
        /// A root always gives 0, and SetSiblingIndex leaves a root alone; Unity orders roots
        /// within their scene.
        /// </summary>
        public int GetSiblingIndex() { return _parent == null ? 0 : _parent._children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            if (_parent == null) return;
            var l = _parent._children;
            l.Remove(this);
            index = Math.Max(0, Math.Min(index, l.Count));
            l.Insert(index, this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var c in t._children) if (!c._destroyed && c.name == part) { next = c; break; }
                if (next == null)
                {
                    if (!t.gameObject._placeholder || Host.LaidOut(t)) return null;
                    next = Host.NewPlaceholder(part, t).transform;
                }
                t = next;
            }
            return t;
        }

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; hasChanged = true; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; hasChanged = true; } }
        public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; hasChanged = true; } }
        public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } set { _localRotation = Quaternion.Euler(value); } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); hasChanged = true; }
        }
        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            // Unlike Unity, setting rotation or localEulerAngles does not set hasChanged.
            set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }
        public Vector3 lossyScale { get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var s = lossyScale;
            var v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public void Translate(Vector3 t, Space relativeTo) { position += relativeTo == Space.World ? t : TransformDirection(t); }
        public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
        public void Rotate(Vector3 euler, Space relativeTo)
        {
            var q = Quaternion.Euler(euler);
            if (relativeTo == Space.Self) localRotation = localRotation * q; else rotation = q * rotation;
        }
    }

    public sealed class RectTransform : Transform
    {
        public enum Edge { Left, Right, Top, Bottom }
        public enum Axis { Horizontal, Vertical }
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 offsetMin;
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) sizeDelta = new Vector2(size, sizeDelta.y); else sizeDelta = new Vector2(sizeDelta.x, size);
        }
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            // Only the size is set, and inset and anchors are ignored; Unity also places the rect
            // at the inset from the parent's edge and changes the anchors.
            SetSizeWithCurrentAnchors(edge == Edge.Left || edge == Edge.Right ? Axis.Horizontal : Axis.Vertical, size);
        }
    }
}
