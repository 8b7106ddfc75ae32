// Engine stand-in: components, behaviours and the transform hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject owner;

        internal void Attach(GameObject go) { owner = go; }

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (value == enabledFlag) return;
                enabledFlag = value;
                if (gameObject != null && gameObject.activeInHierarchy && Engine.Running)
                {
                    if (value) Engine.Enable(this); else Engine.Disable(this);
                }
            }
        }

        public bool isActiveAndEnabled { get { return enabledFlag && gameObject.activeInHierarchy; } }
    }

    public enum Space { World, Self }

    public class Transform : Component, System.Collections.IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void SetParent(Transform newParent)
        {
            if (newParent == parentTransform) return;
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
            bool isActive = gameObject.activeInHierarchy;
            if (wasActive && !isActive) Engine.Deactivate(gameObject);
            if (!wasActive && isActive) Engine.Activate(gameObject);
        }

        internal void SetParentLocal(Transform newParent)
        {
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

        /// <summary>
        /// TransformPoint and the position property use only position and scale in this stub and
        /// ignore rotation, while Unity also applies the parent's rotation.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) { return position + Vector3.Scale(lossyScale, p); }

        Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, d = p - position;
            return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
        }

        /// <summary>
        /// right and up always give the world axes here, whereas in Unity they follow the
        /// transform's rotation.
        /// </summary>
        public Vector3 right { get { return Vector3.right; } }
        public Vector3 up { get { return Vector3.up; } }

        public void Translate(Vector3 translation) { localPosition = localPosition + translation; }
        /// <summary>
        /// Rotate and RotateAround have empty bodies in this stub and leave localRotation
        /// unchanged, unlike Unity, where they turn the transform.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo) { }
        public void RotateAround(Vector3 point, Vector3 axis, float angle) { }

        public int GetSiblingIndex() { return parentTransform == null ? 0 : parentTransform.children.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null) return;
            List<Transform> list = parentTransform.children;
            list.Remove(this);
            list.Insert(System.Math.Max(0, System.Math.Min(index, list.Count)), this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public System.Collections.IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public class RectTransform : Transform { }
}
