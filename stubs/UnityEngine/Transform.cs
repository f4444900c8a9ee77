/*
 * Stands in for the Unity engine's Transform: position, rotation and scale, kept as given (the
 * stand-in does no hierarchy maths), and the parent with its children.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        internal readonly List<Transform> children = new List<Transform>();
        Transform parent_transform;

        public Transform parent
        {
            get { return parent_transform; }
            set
            {
                if (parent_transform != null)
                    parent_transform.children.Remove(this);
                parent_transform = value;
                if (value != null)
                    value.children.Add(this);
            }
        }
    }
}
