/*
 * Stands in for the Unity engine's UI Text with its RectTransform.
 */
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public RectTransform rectTransform = new RectTransform();

        internal override Component copy()
        {
            Text c = (Text)base.copy();
            c.rectTransform = new RectTransform { sizeDelta = rectTransform.sizeDelta, anchoredPosition = rectTransform.anchoredPosition };
            return c;
        }
    }
}

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }
}
