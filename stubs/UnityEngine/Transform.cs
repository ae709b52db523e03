// Stand-in for the Unity engine (UnityEngine): Transform, the hierarchy and the local and world
// pose of a game object (Unity's conventions: left-handed, Euler angles in degrees, Z then X then Y).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a parent and a child list per transform and derives world position, rotation and scale
    /// by walking up the parents, while SetParent keeps the world pose.
    /// </summary>
    public sealed class Transform : Component
    {
        Transform _parent;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Transform parent { get { return _parent; } set { SetParent(value); } }

        public void SetParent(Transform p)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (_parent != null) _parent.children.Remove(this);
            _parent = p;
            if (p != null) p.children.Add(this);
            position = pos;
            rotation = rot;
            localScale = p == null ? scale : Vector3.Divide(scale, p.lossyScale);
        }

        internal void Attach(Transform p)
        {
            _parent = p;
            p.children.Add(this);
        }

        internal void Detach()
        {
            if (_parent != null) _parent.children.Remove(this);
            _parent = null;
        }

        public Vector3 lossyScale
        {
            get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

        /// <summary>
        /// Internal here, public in Unity.
        /// </summary>
        internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            return Vector3.Divide(Quaternion.Inverse(rotation) * (p - position), lossyScale);
        }

        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }
    }
}
