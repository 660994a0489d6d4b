/*
 * Forwards EventSystem pointer down, up, enter and exit callbacks to UnityEvents that can be wired
 * in the inspector.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events; 

public class PointerEvents : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    public UnityEvent OnPointerDownEvent;
    public UnityEvent OnPointerUpEvent;
    public UnityEvent OnPointerEnterEvent;
    public UnityEvent OnPointerExitEvent;

    /// <summary>
    /// The event data is discarded, so listeners cannot tell which pointer or button fired.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        OnPointerDownEvent.Invoke();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        OnPointerUpEvent.Invoke();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        OnPointerEnterEvent.Invoke();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        OnPointerExitEvent.Invoke();
    }
}
