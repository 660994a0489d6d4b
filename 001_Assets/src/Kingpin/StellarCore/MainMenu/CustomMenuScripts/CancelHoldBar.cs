/*
 * Drives a hold-to-cancel fill bar from the UI Cancel input. CheckHoldBar is polled every frame:
 * holding adds time, releasing drains it twice as fast. It returns true once the full hold time is
 * reached, and ResetBar puts the bar back to idle.
 */
using UnityEngine;
using UnityEngine.UI;

public class CancelHoldBar : SRMonoBehaviour
{
    [Header("Elements")]
    public Animator Animator;
    public Image HoldBar;

    /// <summary>
    /// Seconds of accumulated hold, kept within 0 to TimeToHold.
    /// </summary>
    private float barHoldTime = 0;
    /// <summary>
    /// True until the hold sound has played for the current press, and set back to true on release
    /// so the next press plays it again.
    /// </summary>
    private bool start = true;

    [Header("Data")]
    public float TimeToHold = 1;
    public float FillAmoutToCancel = 0.8f;

    public string HoldSFX = "event:/Sound Effects/UI/BackHold";

    public void ResetBar()
    {
        barHoldTime = 0;
        HoldBar.fillAmount = 0;
        start = true;
        if (Animator.isActiveAndEnabled) Animator.SetTrigger("Idle");
    }

    /// <summary>
    /// Returns true if all time is consumed.
    /// </summary>
    /// <returns></returns>
    public bool CheckHoldBar()
    {
        if (stellarInputSystem.GetUIInputHold(UIKey.Cancel, "", false))
        {
            if (start)
            {
                audioManager.StellarSystem.PlaySFX(Quantum.AudioInstanceCategoryID.UI, HoldSFX);
                start = false;
            }

            if (barHoldTime < TimeToHold)
            {
                // Unscaled time keeps the bar filling while the game's time scale is paused.
                barHoldTime += Time.unscaledDeltaTime;
            }
        }
        else if (barHoldTime > 0)
        {
            audioManager.StellarSystem.StopSFX(Quantum.AudioInstanceCategoryID.UI, Quantum.AudioContextStopMode.All, HoldSFX);
            start = true;
            // Draining at double speed means that after 0.5 s of holding, the bar empties about
            // 0.25 s after release.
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

        // The bar fills only to FillAmoutToCancel. With TimeToHold 1, FillAmoutToCancel 0.8 and
        // 0.5 s held, the fill is 0.4.
        var fillAmount = (FillAmoutToCancel / TimeToHold) * barHoldTime;
        HoldBar.fillAmount = fillAmount;

        // Exact float equality is reliable because the clamp above sets the value to exactly
        // TimeToHold. Resetting here makes the next call start from empty.
        if (barHoldTime == TimeToHold)
        {
            barHoldTime = 0;
            HoldBar.fillAmount = 0;
            Animator.SetTrigger("Complete");
            return true;
        }
        else
        {
            return false;
        }
    }
}
