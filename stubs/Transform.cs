// Stand-in for the Unity engine: Transform, an object's place in the hierarchy and in the world.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Vector3 _localPosition;
        private Quaternion _localRotation = Quaternion.identity;
        private Vector3 _localScale = Vector3.one;
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public Transform root { get { return _parent == null ? this : _parent.root; } }
        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Keeps the world position, rotation and scale, as Unity does.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            SetParentRaw(newParent);
            position = worldPosition;
            rotation = worldRotation;
            _localScale = _parent == null ? worldScale : Divide(worldScale, _parent.lossyScale);
            Engine.HierarchyChanged(gameObject, wasActive);
        }

        internal void SetParentRaw(Transform newParent)
        {
            if (_parent != null)
            {
                _parent.children.Remove(this);
            }
            _parent = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
        }

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
        public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value.normalized; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
        public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } set { _localRotation = Quaternion.Euler(value); } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale
        {
            // Scales are multiplied per axis with rotation ignored, so under a rotated parent with
            // uneven scale this can differ from Unity's lossyScale.
            get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
        }

        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.rotation * Vector3.Scale(_parent.lossyScale, _localPosition) + _parent.position; }
            set { _localPosition = _parent == null ? value : Divide(Quaternion.Inverse(_parent.rotation) * (value - _parent.position), _parent.lossyScale); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = (_parent == null ? value : Quaternion.Inverse(_parent.rotation) * value).normalized; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        /// <summary>
        /// Turns the position about the axis through point, and the rotation with it, by degrees.
        /// </summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        private static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }
    }
}
