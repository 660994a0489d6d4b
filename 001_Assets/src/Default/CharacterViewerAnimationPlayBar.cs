/*
 * Drives the playback bar. It shows the current state animation's name, one-based index and frame
 * counter, and steps through the list with wraparound, or through the playlist when one is
 * running. It switches between normal play, stop and frame-by-frame stepping through
 * CharacterViewer. Update polls the viewer every frame to refresh the frame counter or a
 * start-delay countdown, and falls back to the play button once no animation runs. Animator
 * triggers are always reset before a new one is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CharacterViewerAnimationPlayBar : MonoBehaviour
{
    public CharacterViewer CharacterViewer;
    public CharacterViewerAnimationList AnimationList;
    public CharacterViewerAnimationEditor AnimationEditor;
    public CharacterViewerCameraControl CameraControl;
    public Animator Animator;

    public TMP_Text IndexText;
    public TMP_Text NameText;
    public TMP_Text FramesText;
    public GameObject PlayButton;
    public GameObject PauseButton;

    public Button AdvanceFrameButton;

    /// <summary>
    /// Set from outside; together they choose between the frame counter and the start countdown in
    /// Update.
    /// </summary>
    [NonSerialized] public bool RunningDelay;
    [NonSerialized] public bool StartDelayActive;

    // States
    [NonSerialized] public int CurrentStateAnimationIndex = -1;
    /// <summary>
    /// Tracks which of the two buttons is visible so repeated calls skip the SetActive work. It
    /// starts false, so the play button is taken as visible at first.
    /// </summary>
    private bool pauseButtonActive = false;

    public void SetCurrentStateAnimation(int index, string animationName)
    {
        NameText.text = animationName;
        FramesText.text = "Frames:0/0";
        // Shown one-based: index 0 displays "1".
        IndexText.text = (index + 1).ToString();
        CurrentStateAnimationIndex = index;
        // In frame-by-frame mode the play button stays visible.
        if (!CharacterViewer.PausedAnimation)
        {
            // Show Pause
            ShowPauseButton();
        }
    }


    public void NextAnimation()
    {
        if (AnimationList.RunningPlaylist)
        {
            AnimationList.PlayNext(true);
            return;
        }
        // Wraps around: with 5 animations, index 4 goes to 0, and PreviousAnimation takes 0 to 4.
        if (CurrentStateAnimationIndex < AnimationList.AnimationsCount - 1)
        {
            CurrentStateAnimationIndex++;
        }
        else
        {
            CurrentStateAnimationIndex = 0;
        }
        AnimationList.SearchBar.text = "";
        AnimationList.PlayStateAnimation(CurrentStateAnimationIndex);
    }

    public void TogglePlayblar(bool enabled)
    {
        ResetTriggers();
        if (enabled)
        {
            Animator.SetTrigger("Show");
        }
        else
        {
            Animator.SetTrigger("Hide");
            // Hiding the bar also closes the editor, which saves its pending changes first.
            AnimationEditor.CloseEditor();
        }
    }

    public void PreviousAnimation()
    {
        if (AnimationList.RunningPlaylist)
        {
            AnimationList.PlayPrevious();
            return;
        }
        if (CurrentStateAnimationIndex > 0)
        {
            CurrentStateAnimationIndex--;
        }
        else
        {
            CurrentStateAnimationIndex = AnimationList.AnimationsCount - 1;
        }
        AnimationList.SearchBar.text = "";
        AnimationList.PlayStateAnimation(CurrentStateAnimationIndex);
    }

    public void PlayStateAnimation()
    {
        // When paused, pressing play leaves frame-by-frame mode and disables stepping. Otherwise
        // it replays the viewer's current animation.
        if (CharacterViewer.PausedAnimation)
        {
            CharacterViewer.StopFramebyFrame();
            AdvanceFrameButton.interactable = false;
        }
        else
        {
            if (CurrentStateAnimationIndex < 0)
            {
                CurrentStateAnimationIndex = 0;
            }
            AnimationList.PlayStateAnimation(CharacterViewer.CurrentAnimation.AnimationValue);
        }

        ShowPauseButton();
    }

    public void StopStateAnimation()
    {
        CharacterViewer.StopStateAnimation();
        FramesText.text = "Frames:0/0";
        ShowPlayButton();

        // In frame-by-frame mode, stopping restarts stepping after 0.1 s and replays the current
        // animation, so the viewer stays paused on it.
        if (CharacterViewer.PausedAnimation)
        {
            StartCoroutine(RestartFrameByFrame());
        }

        if (AnimationList.RunningPlaylist)
        {
            AnimationList.StopPlaylist();
        }
    }

    IEnumerator RestartFrameByFrame()
    {
        CharacterViewer.StopFramebyFrame();
        yield return new WaitForSeconds(0.1f);
        CharacterViewer.StartFramebyFrame();
        AnimationList.PlayStateAnimation(CharacterViewer.CurrentAnimation.AnimationValue);
    }

    public void ShowPlayButton()
    {
        if (!pauseButtonActive)
        {
            return;
        }
        pauseButtonActive = false;
        PlayButton.SetActive(true);
        PauseButton.SetActive(false);
    }

    public void ShowPauseButton()
    {
        if (pauseButtonActive)
        {
            return;
        }
        pauseButtonActive = true;
        PlayButton.SetActive(false);
        PauseButton.SetActive(true);
    }

   
    // Animator
    public void ResetTriggers()
    {
        Animator.ResetTrigger("VideoMode");
        Animator.ResetTrigger("Idle");
        Animator.ResetTrigger("Show");
        Animator.ResetTrigger("Hide");
    }

    public void ToggleVideoMode(bool enabled)
    {
        ResetTriggers();

        // Video mode hides the list and camera panels and closes the editor; leaving it shows them
        // again.
        AnimationList.ToggleListPanel(!enabled);
        CameraControl.TogglePanel(!enabled);
        if (enabled)
        {
            AnimationEditor.CloseEditor();
            Animator.SetTrigger("VideoMode");
        }
        else
        {

            Animator.SetTrigger("Idle");
        }
    }

    public void StartFrameByFrame()
    {
        // Already stepping frame by frame, so there is nothing to start.
        if (CharacterViewer.PausedAnimation)
        {
            return;
        }
        CharacterViewer.StartFramebyFrame();
        AdvanceFrameButton.interactable = true;

        // Show Play
        ShowPlayButton();
    }

    public void AdvanceFramebyFrame()
    {
        CharacterViewer.AdvanceFramebyFrame();
    }

    // Update Progress
    void Update()
    {
        if (CharacterViewer.RunningAnimation)
        {
            int animProgress = CharacterViewer.GetAnimationProgress();
            int animDuration = CharacterViewer.GetAnimationDuration();

            // Progress is capped at the duration: 130 of 120 frames shows "120/120".
            string progress = animProgress < animDuration ? animProgress.ToString() : animDuration.ToString();
            string duration = animDuration.ToString();

            if (!RunningDelay)
            {
                FramesText.text = String.Format("Frames:{0}/{1}", progress, duration);
            }
            else
            {
                if (StartDelayActive)
                {
                    // Remaining frames are integer-divided by 60 and then 1 is added: 90 left
                    // gives 2, 60 left gives 2, and 59 left gives 1.
                    String delayCD = ((animDuration - animProgress) / 60 + 1).ToString();
                    // Name and index are blanked during the countdown; SetCurrentStateAnimation
                    // fills them in again.
                    NameText.text = "";
                    IndexText.text = "";
                    FramesText.text = String.Format("Start in: {0}", delayCD);
                }

            }
        }
        else
        {
            // Runs every frame while idle; the guard in ShowPlayButton makes the repeated calls do
            // nothing.
            ShowPlayButton();
        }
    }

}
