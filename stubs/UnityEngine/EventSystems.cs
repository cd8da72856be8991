// Part of the plain stand-in for the Unity engine: pointer events and the physics raycaster.
// There is no pointer device: the host builds the events and calls the handlers.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public enum InputButton { Left, Right, Middle }

        public InputButton button { get; set; } = InputButton.Left;
        public Vector2 position { get; set; }
    }

    public class UIBehaviour : MonoBehaviour { }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public float distance;
        public Vector3 worldPosition;
    }

    public class PhysicsRaycaster : UIBehaviour
    {
        public int eventMask = -1;

        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            Camera cam = GetComponent<Camera>();
            if (cam == null)
                return;
            Ray ray = cam.ScreenPointToRay(eventData.position);
            // Physics.RaycastAll already gives the hits nearest first.
            foreach (RaycastHit hit in Physics.RaycastAll(ray, cam.farClipPlane, eventMask))
            {
                resultAppendList.Add(new RaycastResult
                {
                    gameObject = hit.collider.gameObject,
                    distance = hit.distance,
                    worldPosition = hit.point,
                });
            }
        }
    }
}
