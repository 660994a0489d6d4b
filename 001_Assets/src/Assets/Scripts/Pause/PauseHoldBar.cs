/*
 * Drives a hold-to-confirm bar for the Option1 UI input. Call CheckHoldBar once per frame; it
 * returns true on the frame the hold completes, and the bar then restarts from empty. Holding
 * fills the timer in unscaled time, so it still advances while the game is paused. Releasing
 * drains the timer at twice that speed and stops the hold sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseHoldBar : SRMonoBehaviour
{
    [Header("Elements")]
    public Animator Animator;
    public Image HoldBar;

    [Header("Data")]
    public float TimeToHold = 1f;
    public float FillAmoutToCancel = 0.8f;

    public string HoldSFX = "event:/Sound Effects/UI/BackHold";

    private float barHoldTime;
    private bool start = true;

    public void ResetBar()
    {
        barHoldTime = 0;
        HoldBar.fillAmount = 0;
        start = true;

        if (Animator.isActiveAndEnabled)
        {
            Animator.SetTrigger("Idle");
        }
    }

    public bool CheckHoldBar()
    {

        //Hold Back to Quit
        if (stellarInputSystem.GetUIInputHold(UIKey.Option1))
        {
            if (start)
            {
                audioManager.StellarSystem.PlaySFX(Quantum.AudioInstanceCategoryID.UI, HoldSFX);
                start = false;
            }
            if (barHoldTime < TimeToHold)
            {
                barHoldTime += Time.unscaledDeltaTime;
            }
        }
        else
        {
            if (barHoldTime > 0)
            {
                    audioManager.StellarSystem.StopSFX(Quantum.AudioInstanceCategoryID.UI, Quantum.AudioContextStopMode.NextReadSource, HoldSFX);
                    start = true;
            }

            barHoldTime -= Time.unscaledDeltaTime * 2;
        }

        if (barHoldTime > TimeToHold)
        {
            barHoldTime = TimeToHold;
        }
        if (barHoldTime < 0)
        {
            barHoldTime = 0;
        }

        // When full, the bar reaches FillAmoutToCancel rather than 1. With the defaults, holding
        // for 0.5 s gives 0.8 / 1 * 0.5 = 0.4.
        var fillAmount = (FillAmoutToCancel / TimeToHold) * barHoldTime;
        HoldBar.fillAmount = fillAmount;

        // Exact equality is reliable because the clamp above sets barHoldTime to exactly
        // TimeToHold.
        if (barHoldTime == TimeToHold)
        {
            barHoldTime = 0;
            HoldBar.fillAmount = 0;
            Animator.SetTrigger("Complete");

            return true;
        }

        return false;
    }
}
