using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The on-screen joystick. InputDirection is the drag's offset from the control's centre, in units of Radius
/// pixels and at most length 1 (x right, y up, z 0), and zero again once the pointer is lifted.
/// </summary>
public class joystickScript : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float Radius = 100f;

    public Vector3 InputDirection { get; private set; }

    public void OnPointerDown(PointerEventData eventData)
    {
        OnDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 offset = (Vector3)eventData.position - transform.position;
        offset.z = 0;
        InputDirection = Vector3.ClampMagnitude(offset / Radius, 1f);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        InputDirection = Vector3.zero;
    }
}
