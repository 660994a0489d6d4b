/*
 * Forwards the EventSystem's select, deselect, pointer enter, pointer exit and click callbacks to
 * UnityEvents assigned in the Inspector, so other components can react without implementing the
 * handlers themselves. The event data is dropped, and listeners receive no arguments.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class CustomButtonEvent : MonoBehaviour, ISelectHandler, IDeselectHandler, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public UnityEvent OnSelectEvent;
    public UnityEvent OnDeselectEvent;

    public UnityEvent OnPointerEnterEvent;
    public UnityEvent OnPointerExitEvent;
    public UnityEvent OnPointerClickEvent;

    #region ISelectHandler implementation

    public void OnSelect(BaseEventData eventData)
    {
        OnSelectEvent.Invoke();
    }

    #endregion

    #region IDeselectHandler implementation

    public void OnDeselect(BaseEventData eventData)
    {
        OnDeselectEvent.Invoke();
    }

    #endregion

    #region IPointerEnterHandler implementation

    public void OnPointerEnter(PointerEventData eventData)
    {
        OnPointerEnterEvent.Invoke();
    }
    #endregion

    #region IPointerExitHandler implementation

    public void OnPointerExit(PointerEventData eventData)
    {
        OnPointerExitEvent.Invoke();
    }

    #endregion
    public void OnPointerClick(PointerEventData eventData)
    {
        OnPointerClickEvent.Invoke();
    }
}
