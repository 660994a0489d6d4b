/*
 * Shows and hides the shared connecting indicator. Showing turns on the animation, sets the
 * footer's loading label, rebuilds its layout and plays the connecting sound event. Hiding turns
 * the animation off and fade-stops that same event.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.Timeline;
using Quantum;

public class OnlineConnectUI : SRMonoBehaviour
{
    public GameObject ConnectingAnimation;

    public void ShowConnectingUI(string label)
    {
        ConnectingAnimation.SetActive(true);
        uiManager.MainMenu.Footer.SetLoadingLabel(label);
        uiManager.MainMenu.Footer.LoadingLabel.GetComponent<RectTransformAutoRebuild>().Rebuild();
        staltaRioudioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/Connecting", 0);
    }

    public void HideConnectingUI()
    {
        ConnectingAnimation.SetActive(false);
        staltaRioudioSystem.StopSFX(AudioInstanceCategoryID.UI, AudioContextStopMode.FadeStop, "event:/Sound Effects/UI/Connecting");
    }
}
