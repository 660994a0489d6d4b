/*
 * Drives an escape-room countdown HUD from the simulation's predicted frame. Initialize must run
 * first, because it caches the camera that AnimateTransparency needs; without that camera the fade
 * step returns early. OnUpdate converts the manager's remaining frames to seconds. Only when that
 * value changes does it rewrite the text and bar, play countdown ticks and fire the one-time
 * Warning trigger. ResetTimerAnimation returns the animator and warning flag to idle, so the
 * warning can fire again.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Quantum;
using System.Collections.Generic;
using System.Linq;

#region Inspector Section
public partial class EscapeRoomTimer : SRMonoBehaviour
{
    [Header("References")]
    public Animator Animator;
    public CanvasGroup CanvasGroup;
    public RectTransform RectTransform;
    public TextMeshProUGUI CurrentTimeText;
    public Image TimerBar;

    [Range(0, 1)]
    public float TransparencyLevel = 0.1f;
    public int WarningTimeThreshold;
    public int FinalWarningTimeThreshold;
    public Color IdleColor;
}
#endregion

public partial class EscapeRoomTimer
{
    private float lastKnownTime;
    private bool warningStateActive;
    private Camera currentCamera;

    public void Initialize()
    {
        TimerBar.fillAmount = 1;
        warningStateActive = false;
        lastKnownTime = 0;
        CurrentTimeText.color = IdleColor;
        currentCamera = stellarCameraSystem.Camera;
    }

    public unsafe void OnUpdate()
    {
        if (!stellarSimulationSystem.SimulationActive)
            return;

        AnimateTransparency();

        if (EscapeRoomGameMode.TryFindManager(stellarSimulationSystem.PredictedFrame, out var manager))
        {
            // Frames are divided by 60, so 1800 remaining frames read as 30 seconds.
            float time = manager->RemainingTimerFrames.AsFloat / 60f;

            if (!Mathf.Approximately(time, lastKnownTime))
            {
                // With a threshold of 5 this passes from 6.0 seconds down. The tick plays only
                // when the floored number differs from the text already shown, so at most once per
                // displayed second.
                if (time <= FinalWarningTimeThreshold + 1)
                {
                    if (((int)Mathf.Max(0, Mathf.Floor(time))).ToString() != CurrentTimeText.text)
                        staltaRioudioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/TimerCountdown", 0, 0, 0, false);
                }

                CurrentTimeText.text = ((int)(Mathf.Max(0, Mathf.Floor(time)))).ToString(); //seconds
                // Remaining over total seconds: for example, 30 of 60 gives a half-filled bar.
                float timeProgress = (time) / ((manager->TotalTimerFrames.AsFloat / 60f));
                TimerBar.fillAmount = timeProgress;

                // warningStateActive limits this to one sound and one Warning trigger until
                // ResetTimerAnimation clears the flag.
                if (time <= WarningTimeThreshold + 1 && !warningStateActive)
                {
                    staltaRioudioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/TimerCountdown", 0, 0, 0, false);
                    Animator.SetTrigger("Warning");
                    warningStateActive = true;
                }

                lastKnownTime = time;
            }
        }
    }

    public void AnimateTransparency()
    {
        List<Vector2> positions = new List<Vector2>();

        if (currentCamera == null || RectTransform == null)
            return;

        // Each player adds the four screen-space corners of the box around its first character's
        // center point. Players without that reference point are skipped.
        foreach (var player in stellarSimulationSystem.CurrentPlayers)
        {
            CharacterReferencePoint centerReference = (player.Characters[0].StellarCharacterManager as SpeedRunnersCharacterManager).CenterReferencePoint;

            if (centerReference == null)
                continue;

            Vector3 position = centerReference.transform.position;
            Vector3 playerBox = centerReference.GetPlayerBox();

            Vector2 topLeftPos = new Vector2(position.x - playerBox.x, position.y + playerBox.y); //top left position
            Vector2 bottomRightPos = new Vector2(position.x + playerBox.x, position.y - playerBox.y); //bottom right position

            topLeftPos = currentCamera.WorldToScreenPoint(topLeftPos);
            bottomRightPos = currentCamera.WorldToScreenPoint(bottomRightPos);

            positions.Add(new Vector2(topLeftPos.x, topLeftPos.y));
            positions.Add(new Vector2(bottomRightPos.x, topLeftPos.y));
            positions.Add(new Vector2(bottomRightPos.x, bottomRightPos.y));
            positions.Add(new Vector2(topLeftPos.x, bottomRightPos.y));
        }

        // If any corner lies inside the timer's rectangle, the HUD fades to TransparencyLevel;
        // otherwise it returns to opaque. At 5 alpha units per second, a full fade from 1 to 0.1
        // takes about 0.18 seconds.
        float targetAlpha = positions.Any(pos => RectTransformUtility.RectangleContainsScreenPoint(RectTransform, pos)) ? TransparencyLevel : 1f;
        CanvasGroup.alpha = Mathf.MoveTowards(CanvasGroup.alpha, targetAlpha, Time.deltaTime * 5);
    }

    /// <summary>
    /// Leaves the bar fill and text untouched; zeroing lastKnownTime lets the next nonzero time
    /// pass the change check and refresh them.
    /// </summary>
    public void ResetTimerAnimation()
    {
        Animator.ResetTrigger("Warning");
        Animator.SetTrigger("Idle");
        lastKnownTime = 0;
        warningStateActive = false;
        CurrentTimeText.color = IdleColor;
    }
}
