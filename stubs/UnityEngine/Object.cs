/*
 * Stands in for the Unity engine's Object: the base of every engine object. A destroyed object
 * tests false, as `if (obj)` expects. Instantiate copies a GameObject with its components and
 * children; Destroy runs OnDestroy at once.
 */
using System;

namespace UnityEngine
{
    public class Object
    {
        public string name = "";
        public HideFlags hideFlags;

        internal bool destroyed;

        public static implicit operator bool(Object obj)
        {
            return (object)obj != null && !obj.destroyed;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        {
            if (!original)
                throw new ArgumentException("The Object you want to instantiate is null.");

            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = source.clone(parent);
            copy.name = source.name + "(Clone)";
            if (original is GameObject)
                return copy as T;
            return copy.components[source.components.IndexOf(original as Component)] as T;
        }

        public static void Destroy(Object obj)
        {
            if (!obj)
                return;

            if (obj is GameObject)
                (obj as GameObject).destroy();
            else if (obj is Component)
                (obj as Component).destroy();
            else
                obj.destroyed = true;
        }
    }

    public enum HideFlags
    {
        None = 0,
        DontSave = 52
    }
}
