/*
 * Shrinks its object to 75% scale while pressed; on release it restores full scale and fires the
 * UnityEvent assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class anim_button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    public UnityEvent methods;

    public void OnPointerDown(PointerEventData eventData)
    {
        transform.localScale = Vector3.one * 0.75f;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        transform.localScale = Vector3.one;
        methods.Invoke();
    }
}
