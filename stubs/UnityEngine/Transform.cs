// Stand-in for the Unity engine (UnityEngine): Transform, with a parent, children and local
// position, rotation and scale that the world values follow.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Not enumerable here, unlike Unity, whose Transform yields its children in a foreach.
    /// </summary>
    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent => parentTransform;
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
            set => localPosition = parentTransform == null ? value : Vector3.Scale(Inverse(parentTransform.lossyScale), Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position));
        }
        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        static Vector3 Inverse(Vector3 v) => new Vector3(v.x == 0 ? 0 : 1 / v.x, v.y == 0 ? 0 : 1 / v.y, v.z == 0 ? 0 : 1 / v.z);

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

        public void SetParent(Transform newParent) => SetParent(newParent, true);
        /// <summary>
        /// No OnTransformParentChanged or OnTransformChildrenChanged is sent here, unlike Unity.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent != null && newParent.gameObject.beingDestroyed)
            {
                Debug.LogError("Cannot set the parent of the GameObject '" + name + "' while its new parent '" + newParent.name + "' is being destroyed");
                return;
            }
            Vector3 worldPosition = position, worldScale = lossyScale;
            Quaternion worldRotation = rotation;
            Detach();
            if (newParent != null) Attach(newParent);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                localScale = parentTransform == null ? worldScale : Vector3.Scale(worldScale, Inverse(parentTransform.lossyScale));
            }
        }

        internal void Attach(Transform newParent)
        {
            parentTransform = newParent;
            newParent.children.Add(this);
        }

        internal void Detach()
        {
            parentTransform?.children.Remove(this);
            parentTransform = null;
        }
    }
}
