/*
 * Inspector buttons that copy the current layout of the UINavigator on the same GameObject into
 * its scroll settings. To capture a start or end position, move the scroll content into place and
 * press the matching button.
 */
using NaughtyAttributes;
using UnityEngine;

//Add new useful utils here when you wish.
public class UINavigatorUtils : MonoBehaviour
{
    [Button("Set Scroll Start Position")]
    public void SetScrollStartPosition()
    {
        var navigator = this.GetComponent<UINavigator>();
        // Stores localPosition, so the value is relative to the content's parent rather than to
        // world space.
        navigator.ScrollStartPosition = navigator.ScrollContent.localPosition;
    }

    [Button("Set Scroll End Position")]
    public void SetScrollEndPosition()
    {
        var navigator = this.GetComponent<UINavigator>();
        navigator.ScrollEndPosition = navigator.ScrollContent.localPosition;
    }

    [Button("Set Scroll Option Size")]
    public void SetScrollOptionSize()
    {
        var scrollContent = this.GetComponent<UINavigator>();
        // Takes the first child's rect as the size of every option, which assumes uniform options.
        // The content needs at least one child, or GetChild throws.
        var navigationOption = scrollContent.ScrollContent.transform.GetChild(0).GetComponent<RectTransform>();
        scrollContent.ScrollOptionSize = new Vector2(navigationOption.rect.width, navigationOption.rect.height);
    }
}
