/*
 * Stands in for the Unity engine's Component: a part attached to a GameObject.
 */
namespace UnityEngine
{
    /// <summary>
    /// Every member reaches through to the owning GameObject, and copy and destroy serve only this
    /// stub's cloning and destroying.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component copy()
        {
            Component c = (Component)MemberwiseClone();
            c.destroyed = false;
            return c;
        }

        internal virtual void destroy()
        {
            destroyed = true;
        }
    }
}
