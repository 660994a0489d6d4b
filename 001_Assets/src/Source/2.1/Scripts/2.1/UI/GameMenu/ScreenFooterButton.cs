/*
 * Footer button that shows a UI key's icon next to a text label; it is shown by firing animator
 * triggers and hidden by deactivating its own object.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ScreenFooterButton : SRMonoBehaviour
{
    public bool Enable;
    public Animator ButtonActionAnimator;
    public Image ButtonIcon;
    public TMP_Text ButtonText;

    public void Initialize(string text, UIKey key)
    {
        stellarUISystem.IconsManager.SetButtonIcon(ButtonIcon, key, -1);
        ButtonText.text = text;
    }

    /// <summary>
    /// Returns early when the state is unchanged, so the Show trigger does not fire again. Enable
    /// holds the last requested state.
    /// </summary>
    public void ToggleButton(bool enable)
    {
        if (Enable == enable)
            return;

        if (enable)
        {
            ButtonActionAnimator.gameObject.SetActive(true);
            // Clearing any pending Hide trigger keeps it from being consumed after Show.
            ButtonActionAnimator.ResetTrigger("Hide");
            ButtonActionAnimator.SetTrigger("Show");
        }
        else
        {
            gameObject.SetActive(false);
        }

        Enable = enable;
    }
}
