// Stand-in for Unity (UnityEngine.Transform): position, rotation and scale in a parent/child hierarchy; world values come from the local ones up the chain.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        protected Transform() { }

        // Called when a subclass (RectTransform) replaces this object's Transform: keeps parent, children, place and local values.
        internal virtual void TakeOver(Transform old)
        {
            localPos = old.localPos; localRot = old.localRot; localScl = old.localScl;
            parentT = old.parentT;
            if (parentT != null) parentT.children[parentT.children.IndexOf(old)] = this;
            children.AddRange(old.children);
            foreach (Transform c in children) c.parentT = this;
            old.children.Clear();
            old.parentT = null;
            old.destroyed = true;
        }

        internal void CopyLocal(Transform from)
        {
            localPos = from.localPos; localRot = from.localRot; localScl = from.localScl;
        }

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }

        public Vector3 localEulerAngles
        {
            get => localRot.eulerAngles;
            set => localRot = Quaternion.Euler(value);
        }

        public Vector3 position
        {
            get => parentT == null ? localPos : parentT.TransformPoint(localPos);
            set => localPos = parentT == null ? value : parentT.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRot : parentT.rotation * localRot;
            set => localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 lossyScale => parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);

        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 point)
        {
            for (Transform t = this; t != null; t = t.parentT)
                point = t.localPos + t.localRot * Vector3.Scale(t.localScl, point);
            return point;
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            if (parentT != null) point = parentT.InverseTransformPoint(point);
            point = Quaternion.Inverse(localRot) * (point - localPos);
            return new Vector3(Div(point.x, localScl.x), Div(point.y, localScl.y), Div(point.z, localScl.z));
        }

        internal static float Div(float a, float b) => b == 0f ? 0f : a / b;

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public void Translate(float x, float y, float z, Space relativeTo)
        {
            var translation = new Vector3(x, y, z);
            position += relativeTo == Space.World ? translation : TransformDirection(translation);
        }

        public void Rotate(Vector3 eulers) => localRot = localRot * Quaternion.Euler(eulers);

        public void LookAt(Transform target)
        {
            Vector3 dir = target.position - position;
            if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir, Vector3.up);
        }

        public Transform parent
        {
            get => parentT;
            set => SetParent(value, true);
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            for (Transform t = p; t != null; t = t.parentT)
                if (t == this) { Debug.LogError("Can't set a transform's parent to itself or one of its children."); return; }
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool wasLive = gameObject.IsLive;
            parentT?.children.Remove(this);
            parentT = p;
            if (p != null)
            {
                p.children.Add(this);
                if (p.gameObject.sceneData != null) gameObject.SetSceneRecursive(p.gameObject.sceneData);
            }
            if (worldPositionStays)
            {
                rotation = rot;
                position = pos;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            bool isLive = gameObject.IsLive;
            if (!wasLive && isLive) EngineLoop.ActivateTree(gameObject);
            else if (wasLive && !isLive) EngineLoop.DeactivateTree(gameObject);
        }

        public int childCount => children.Count;

        /// <summary>
        /// An index out of range makes the list throw ArgumentOutOfRangeException, whereas Unity
        /// throws a UnityException for a child index out of bounds.
        /// </summary>
        public Transform GetChild(int index) => children[index];

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.children) if (c.name == part) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        public void DetachChildren()
        {
            foreach (Transform c in children.ToArray()) c.SetParent(null, true);
        }

        public int GetSiblingIndex()
        {
            if (parentT != null) return parentT.children.IndexOf(this);
            int i = 0;
            foreach (GameObject go in EngineLoop.allGameObjects)
            {
                if (go == gameObject) return i;
                if (!go.destroyed && go.sceneData == gameObject.sceneData && go.transform.parentT == null) i++;
            }
            return 0;
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++) yield return children[i];
        }
    }
}
