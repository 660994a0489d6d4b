/*
 * Turns a held UI key into a timed action. CheckHoldBar, called once per frame, adds unscaled hold
 * time while the key is held, drains it at twice that rate on release, draws it on HoldBar, and
 * fires FillEvent once the full TimeToHold is reached. After firing, the bar latches as complete
 * and ignores input until ResetBar is called.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Localization;
using UnityEngine.UI;

public class StellarHoldBar : StellarMonoBehaviour
{
    public UnityEvent FillEvent;

    [Header("Data")]    
    public UIKey UIKey;
    public float TimeToHold = 1.0f;
    public float FillAmoutToExecuteAction = 0.95f;
    
    [Header("Elements")]
    public Animator Animator;
    public Image HoldBar;

    float barHoldTime;
    bool complete;

    
    public void ResetBar()
    {
        barHoldTime = 0;
        HoldBar.fillAmount = 0;
        complete = false;
        
        if(Animator != null && Animator.isActiveAndEnabled)
            Animator.SetTrigger("Idle");
    }

    
    public bool CheckHoldBar(int inputDeviceIndex = -1)
    {
        if (complete)
            return false;

        //Hold input
        bool holdInput;
        // Passing -1 calls the GetUIInputHold overload that takes no device index.
        if (inputDeviceIndex != -1)
        {
            holdInput = inputSystem.GetUIInputHold(inputDeviceIndex, UIKey);
        }
        else
        {
            holdInput = inputSystem.GetUIInputHold(UIKey);
        }

        //Time to hold
        if (holdInput)
        {
            if (barHoldTime < TimeToHold)
                barHoldTime += Time.unscaledDeltaTime;
        }
        else
        {
            if (barHoldTime > 0)
                barHoldTime -= Time.unscaledDeltaTime * 2;
        }

        // Clamping makes the hold time land exactly on TimeToHold, which the equality test below
        // relies on to fire the action.
        if (barHoldTime > TimeToHold)
            barHoldTime = TimeToHold;
        if (barHoldTime < 0)
            barHoldTime = 0;

        //Fill bar
        float fillBarAmount = FillAmoutToExecuteAction / TimeToHold * barHoldTime;
        // The fill tops out at FillAmoutToExecuteAction rather than 1, so with TimeToHold 1 and
        // 0.95, half a second of holding shows 0.475.
        HoldBar.fillAmount = fillBarAmount;

        
        //Perform action
        if (barHoldTime == TimeToHold)
        {
            FillEvent.Invoke();
            
            barHoldTime = 0;
            HoldBar.fillAmount = 0;
            
            complete = true;
            if (Animator != null && Animator.isActiveAndEnabled)
                Animator.SetTrigger("Complete");

            return true;
        }

        return false;
    }
}
