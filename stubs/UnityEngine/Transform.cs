// A stand-in for the Unity engine: Transform, with parents and Euler angles kept exactly as set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        /// <summary>Kept exactly as set, since scripts compare them with ==.</summary>
        public Vector3 localEulerAngles;
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        /// <summary>The child keeps its local position, so its world position follows the parent.</summary>
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>Angles add up along the parent chain.</summary>
        public Vector3 eulerAngles
        {
            get => parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles;
            set => localEulerAngles = parent == null ? value : value - parent.eulerAngles;
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(eulerAngles);
            set => eulerAngles = value.eulerAngles;
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 e = parent.eulerAngles, d = value - parent.position;
                // Undoes the parent's turns in reverse order: y, then x, then z.
                d = Quaternion.Euler(new Vector3(0, -e.y, 0)) * d;
                d = Quaternion.Euler(new Vector3(-e.x, 0, 0)) * d;
                localPosition = Quaternion.Euler(new Vector3(0, 0, -e.z)) * d;
            }
        }

        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }
    }
}
