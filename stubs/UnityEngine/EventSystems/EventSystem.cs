// Stand-in for Unity's event system (UnityEngine.EventSystems): pointer data, the pointer handler
// interfaces, and an EventSystem that raycasts UI rectangles and the world under Mouse.current each
// frame and sends pointer enter/exit to what the pointer moves onto or off.
using System.Collections.Generic;
using UnityEngine.InputSystem;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public InputButton button;
        public Vector2 position;
        public GameObject pointerEnter;
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }
        GameObject hovered;
        readonly List<RaycastResult> hits = new List<RaycastResult>();

        void OnEnable() => current = this;

        void OnDisable()
        {
            if (current == this)
                current = null;
        }

        /// <summary>UI graphics whose rectangle holds the point (topmost first), then the nearest collider on the main camera's ray.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (Graphic g in FindObjectsOfType<Graphic>())
            {
                Canvas canvas = g.canvas;
                if (!g.enabled || !g.raycastTarget || canvas == null || !CanvasGroup.Allows(g.transform, cg => cg.blocksRaycasts))
                    continue;
                // Each later-found graphic goes in front, so the order follows the find order,
                // whereas Unity sorts hits by canvas sort order and draw depth.
                if (g.transform is RectTransform rt && RectTransformUtility.RectangleContainsScreenPoint(rt, eventData.position))
                    raycastResults.Insert(0, new RaycastResult { gameObject = g.gameObject });
            }
            Camera main = Camera.main;
            if (main != null && Physics.Raycast(main.ScreenPointToRay(eventData.position), out RaycastHit hit))
                raycastResults.Add(new RaycastResult { gameObject = hit.collider.gameObject });
        }

        /// <summary>
        /// Only pointer enter and exit are dispatched, and no IPointerClickHandler is ever called
        /// by this stub, whereas Unity's input module also sends clicks.
        /// </summary>
        void Update()
        {
            var data = new PointerEventData(this) { position = Mouse.current.position.ReadValue() };
            RaycastAll(data, hits);
            GameObject target = hits.Count > 0 ? hits[0].gameObject : null;
            if (target == hovered)
                return;
            List<GameObject> left = Chain(hovered), entered = Chain(target);
            foreach (GameObject go in left)
                if (!entered.Contains(go))
                    foreach (IPointerExitHandler h in go.GetComponents<IPointerExitHandler>())
                        h.OnPointerExit(data);
            hovered = data.pointerEnter = target;
            foreach (GameObject go in entered)
                if (!left.Contains(go))
                    foreach (IPointerEnterHandler h in go.GetComponents<IPointerEnterHandler>())
                        h.OnPointerEnter(data);
        }

        static List<GameObject> Chain(GameObject go)
        {
            var chain = new List<GameObject>();
            for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
                chain.Add(t.gameObject);
            return chain;
        }
    }
}
