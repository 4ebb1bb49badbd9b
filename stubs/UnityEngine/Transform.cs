// Stand-in for Unity's Transform and RectTransform: the hierarchy and local/world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 lpos;
        internal Quaternion lrot = Quaternion.identity;
        internal Vector3 lscale = Vector3.one;
        internal Transform parent0;
        internal readonly List<Transform> children = new List<Transform>();

        internal override void CopyFrom(Object src)
        {
            Transform s = (Transform)src;
            lpos = s.lpos; lrot = s.lrot; lscale = s.lscale;
        }

        public Vector3 localPosition { get { return lpos; } set { lpos = value; } }
        public Quaternion localRotation { get { return lrot; } set { lrot = value.normalized; } }
        public Vector3 localScale { get { return lscale; } set { lscale = value; } }
        public Vector3 localEulerAngles { get { return lrot.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return parent0 == null ? lpos : parent0.TransformPoint(lpos); }
            set { localPosition = parent0 == null ? value : parent0.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parent0 == null ? lrot : parent0.rotation * lrot; }
            set { localRotation = parent0 == null ? value : Quaternion.Inverse(parent0.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return parent0 == null ? lscale : Vector3.Scale(parent0.lossyScale, lscale); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = lrot * Vector3.Scale(lscale, p) + lpos;
            return parent0 == null ? v : parent0.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = parent0 == null ? p : parent0.InverseTransformPoint(p);
            return Unscale(Quaternion.Inverse(lrot) * (v - lpos), lscale);
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
        static Vector3 Unscale(Vector3 v, Vector3 s)
        {
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public void Rotate(Vector3 eulers) { localRotation = lrot * Quaternion.Euler(eulers); }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
        }

        // ---- hierarchy ----
        public Transform parent { get { return parent0; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parent0) return;
            for (Transform t = p; t != null; t = t.parent0)
                if (t == this) { Debug.LogError("Cannot make a transform a child of itself"); return; }
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            GameObject go = gameObject0;
            bool was = go.activeInHierarchy;
            if (parent0 != null) parent0.children.Remove(this);
            parent0 = p;
            if (p != null) { p.children.Add(this); EngineHost.SetAsset(go, p.gameObject0.isAsset); }
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                if (p != null) lscale = Unscale(ws, p.lossyScale);
                else lscale = ws;
            }
           
            bool now = go.activeInHierarchy;
            if (!was && now) EngineHost.ActivateTree(go);
            else if (was && !now) EngineHost.DeactivateTree(go);
        }
        public Transform root { get { Transform t = this; while (t.parent0 != null) t = t.parent0; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Does nothing for a root transform, while Unity reorders the root objects of the scene.
        /// </summary>
        public void SetSiblingIndex(int index)
        {
            if (parent0 == null) return;
            parent0.children.Remove(this);
            parent0.children.Insert(Mathf.Clamp(index, 0, parent0.children.Count), this);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children) if (c.gameObject0.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        /// <summary>
        /// Iterates a copy of the children taken at the call, so reparenting inside a foreach does
        /// not change the loop; Unity's enumerator reads the live child list by index.
        /// </summary>
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// Equals the local x and y here, ignoring anchors and pivot, which Unity takes into
        /// account.
        /// </summary>
        public Vector2 anchoredPosition { get { return new Vector2(lpos.x, lpos.y); } set { lpos = new Vector3(value.x, value.y, lpos.z); } }
    }
}
