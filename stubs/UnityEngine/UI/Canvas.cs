// Stand-in for Unity's Canvas, CanvasGroup and RectTransformUtility: values kept; a screen point is
// tested against a RectTransform's corners (screen pixels).
using System;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;

        /// <summary>True when every enabled CanvasGroup on t and its parents passes the test.</summary>
        internal static bool Allows(Transform t, Func<CanvasGroup, bool> test)
        {
            foreach (CanvasGroup cg in t.GetComponentsInParent<CanvasGroup>())
                if (cg.enabled && !test(cg))
                    return false;
            return true;
        }
    }

    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
        {
            var corners = new Vector3[4];
            rect.GetWorldCorners(corners);
            float xMin = float.MaxValue, xMax = float.MinValue, yMin = float.MaxValue, yMax = float.MinValue;
            foreach (Vector3 p in corners)
            {
                xMin = Mathf.Min(xMin, p.x);
                xMax = Mathf.Max(xMax, p.x);
                yMin = Mathf.Min(yMin, p.y);
                yMax = Mathf.Max(yMax, p.y);
            }
            return screenPoint.x >= xMin && screenPoint.x <= xMax && screenPoint.y >= yMin && screenPoint.y <= yMax;
        }
    }
}
