/*
 * Sets the winner icon sprite, then fires the Animator's Show trigger to reveal it.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinnerSegmentController : MonoBehaviour
{
    public Image WinnerIcon;
    public Animator Animator;

    public void Show(Sprite sprite)
    {
        WinnerIcon.sprite = sprite;
        Animator.SetTrigger("Show");
    }
}
