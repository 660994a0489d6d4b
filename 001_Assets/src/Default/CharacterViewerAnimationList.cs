/*
 * Drives a character viewer's animation list panel: it fills a drag-and-drop list from the loaded
 * character's animations, filters it by a search box, and plays whichever entry is chosen through
 * the viewer and its play bar. A parallel name list gives the play bar an integer index for each
 * animation. Play All builds a playlist of one leading delay entry followed by every animation,
 * and PlayNext, PlayPrevious and StopPlaylist step through it using the shared PlaylistIndex and
 * RunningPlaylist state. The panel's show and hide are driven by Animator triggers.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CharacterViewerAnimationList : MonoBehaviour
{
    public CharacterViewer CharacterViewer;
    public CharacterViewerAnimationPlayBar AnimationPlayBar;
    public CharacterViewerPlaylistEditor PlaylistEditor;

    public Animator Animator;

    [Header("Animations List")]
    public CharacterViewerDragDropList AnimationButtons;
    public RectTransform ScrollviewContent;
    public Scrollbar Scrollbar;
    public GameObject ScrollHandle;

    /// <summary>
    /// Animation names in the same order as CharacterData.Animations; play bar indices point into
    /// this list.
    /// </summary>
    private List<string> animationlist = new List<string>();
    /// <summary>
    /// Names matching the current search; it sets the scroll content height.
    /// </summary>
    private List<string> animationSelection = new List<string>();

    [Header("Others")]
    public TMP_InputField SearchBar;
    // Play All toggle
    public CustomToggleButton PlayAllToggle;
    public CustomToggleButton EditPlayAllToggle;

    // Playlist
    [NonSerialized] public bool RunningPlaylist = false;
    /// <summary>
    /// Position in animationPlaylist, where index 0 is the start delay once Play All has built the
    /// list.
    /// </summary>
    [NonSerialized] public int PlaylistIndex = 0;
    private List<CharacterViewerAnimationData> animationPlaylist = new List<CharacterViewerAnimationData>();

    public int AnimationsCount => animationlist.Count;
    // Start is called before the first frame update
    void Start()
    {
        // Slots must exist before their items can be bound back to this list.
        AnimationButtons.InitSlots();

        foreach(CharacterViewerDragDropItemSlot slot in AnimationButtons.Slots)
        {
           (slot.Item as CharacterViewerStateAnimationElement).Init(this);
        }
    }

    public void LoadCharacterData()
    {
        CharacterViewer.LoadCharacterData();
        CharacterViewer.LoadCPU();

        animationlist.Clear();
        // Read after LoadCharacterData so that it names the animation current for the newly loaded
        // data.
        string animationName = CharacterViewer.CurrentAnimation.AnimationValue;
        int index = 0;

        AnimationButtons.PlaylistElements.Clear();
        AnimationButtons.PlaylistElements.AddRange(CharacterViewer.CharacterData.Animations);
        AnimationButtons.LoadData();

        // If the current name is not found, index stays 0; if it appears more than once, the last
        // match wins.
        for (int i=0;i< CharacterViewer.CharacterData.Animations.Count;i++)
        {
            CharacterViewerAnimationData data = CharacterViewer.CharacterData.Animations[i];
            animationlist.Add(data.AnimationValue);
            if (data.AnimationValue == animationName)
            {
                index = i;
            }
        }

        // The scroll handle is shown only when there are more than 11 animations, for example 12
        // or more.
        ScrollHandle.SetActive(animationlist.Count > 11);
        AnimationPlayBar.SetCurrentStateAnimation(index, animationName);

        CharacterViewerStateAnimationElement element = AnimationButtons.Slots.Find(x =>
        {
            return x.Item.AnimationData.AnimationValue == animationName;
        }).Item as CharacterViewerStateAnimationElement;
        if (element != null)
        {
            element.Select(true);
        }
    }

    #region List Methods

    public void ShowAnimationList()
    {
        string searchValue = SearchBar.text.ToLower();
        animationSelection = new List<string>();
        foreach (string animationName in animationlist)
        {
            string lower = animationName.ToLower();
            // Both sides are lowercased, so the search ignores case; an empty search matches every
            // name.
            if (animationName.Length >= searchValue.Length && lower.Contains(searchValue, StringComparison.Ordinal))
            {
                animationSelection.Add(animationName);
            }

        }
        AnimationButtons.ShowSlots(searchValue);

        RectTransform rect = AnimationButtons.Slots[0].gameObject.GetComponent<RectTransform>();
        // The content height is the match count times the first slot's height, for example 5
        // matches at 40 units gives 200.
        float height = animationSelection.Count * rect.rect.height;

        ScrollviewContent.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);

        string currentAnimationName = CharacterViewer.CurrentAnimation.AnimationValue;
        float index = animationSelection.FindIndex(x =>
        {
            return x == currentAnimationName;
        });
        // The match position is divided by the full list count, not the match count. For example,
        // position 3 of 12 gives 0.75. A current animation absent from the matches gives -1, which
        // makes the value exceed 1.
        Scrollbar.value = 1f - (index / animationlist.Count);
    }

    #endregion

    #region Playlist Methods

    public void TogglePlaylistEditor(CustomToggleButton button)
    {
        PlaylistEditor.ToggleEditor(button.IsOn);
    }

    /// <summary>
    /// The index refers to animationlist, the unfiltered name order.
    /// </summary>
    public void PlayStateAnimation(int index)
    {
        string animationName = animationlist[index];
        PlayStateAnimation(animationName);
    }

    public void PlayStateAnimation(string name)
    {
        CharacterViewerStateAnimationElement element = AnimationButtons.Slots.Find(x =>
        {
            return x.Item.AnimationData.AnimationValue == name;
        }).Item as CharacterViewerStateAnimationElement;
        
        if(element != null)
        {
            element.SelectAnimation();
            element.Select(true);
        }
    }

    /// <summary>
    /// A delay entry is recognised only by its AnimationValue equalling the viewer's delay value.
    /// It takes the delay path and leaves the play bar's state index unchanged.
    /// </summary>
    public void SelectAnimation(CharacterViewerAnimationData animationData)
    {
        if(animationData.AnimationValue == CharacterViewer.AnimationDelay.AnimationValue)
        {
            CharacterViewer.DelayAnimation(animationData);
            AnimationPlayBar.RunningDelay = true;
            
        }
        else
        {

            CharacterViewer.PlayAnimation(animationData, true);
            CharacterViewer.SetLoops();

            AnimationPlayBar.RunningDelay = false;
            AnimationPlayBar.StartDelayActive = false;
            // This is -1 for any name not in animationlist.
            int index = animationlist.IndexOf(animationData.AnimationValue);

            AnimationPlayBar.SetCurrentStateAnimation(index, animationData.AnimationValue);
            AnimationPlayBar.AnimationEditor.AnimationIDChanged();

            if (RunningPlaylist)
            {
                CharacterViewerStateAnimationElement element = AnimationButtons.Slots.Find(x =>
                {
                    return x.Item.AnimationData.AnimationValue == animationData.AnimationValue;
                }).Item as CharacterViewerStateAnimationElement;

                if (element != null)
                {
                    element.Select(true);
                    // This keeps PlaylistIndex in step when an entry is picked from the list
                    // rather than by PlayNext or PlayPrevious.
                    PlaylistIndex = animationPlaylist.IndexOf(animationData);
                }
                // For example, entry 4 of a 21-entry playlist gives 1 - 4/21, about 0.81.
                Scrollbar.value = 1f - ((float)PlaylistIndex / (float)animationPlaylist.Count);
            }
        }

    }

    // Animator
    public void ResetTriggers()
    {
        // Both triggers are cleared first so that a queued opposite trigger cannot fire after the
        // new one.
        Animator.ResetTrigger("Show");
        Animator.ResetTrigger("Hide");
    }

    public void ToggleListPanel(bool enabled)
    {
        ResetTriggers();
        if (enabled)
        {
            Animator.SetTrigger("Show");
        }
        else
        {
            Animator.SetTrigger("Hide");
        }
    }

    public void TogglePlayAll()
    {
        if (PlayAllToggle.IsOn)
        {
            // Playlist editing is locked while Play All runs; PlayNext and StopPlaylist unlock it
            // again.
            EditPlayAllToggle.ToggleInteractable(false);
            PlaylistEditor.ToggleEditor(false);
            PlayAll();
        }
        else
        {
            AnimationPlayBar.StopStateAnimation();
            EditPlayAllToggle.ToggleInteractable(true);
        }
    }

    /// <summary>
    /// The playlist is rebuilt on every call, so earlier RemoveFromPlaylist changes are discarded.
    /// </summary>
    public void PlayAll()
    {
        // Create Playlist
        animationPlaylist.Clear();

        // First Add to the Playlist the Delay before playing all
        animationPlaylist.Add(CharacterViewer.CreateDelay(CharacterViewer.DefaultStartPlayListFrames));

        // Add all AnimationNames to the Playlist
        for (int i=0;i< CharacterViewer.CharacterData.Animations.Count;i++)
        {
            CharacterViewerAnimationData data = CharacterViewer.CharacterData.Animations[i];
            animationPlaylist.Add(data);
        }
        AnimationPlayBar.AnimationEditor.CloseEditor();
        AnimationPlayBar.AnimationEditor.EditButton.interactable = false;
        AnimationPlayBar.ToggleVideoMode(true);
        RunningPlaylist = true;

        AnimationPlayBar.StartDelayActive = true;

        // Set the start
        PlaylistIndex = 0;

        // Starting at index 0 makes the start delay play before the first animation.
        CharacterViewer.RunDelayFrames = true;
        // Run the playlist
        SelectAnimation(animationPlaylist[0]);
    }

    public void PlayNext(bool jumpDelay = false)
    {
        if (!RunningPlaylist)
        {
            return;
        }
        // Reaching the last entry ends the run. For example, with 5 entries, a call at index 4
        // stops instead of advancing.
        if (PlaylistIndex >= animationPlaylist.Count - 1)
        {
            StopPlaylist();
            EditPlayAllToggle.ToggleInteractable(true);
            return;
        }

        PlaylistIndex++;

        // jumpDelay skips one delay entry directly after the current one.
        if (jumpDelay)
        {      
            if(animationPlaylist[PlaylistIndex].AnimationValue == CharacterViewer.AnimationDelay.AnimationValue)
            {
                PlaylistIndex++;
            }
        }
        SelectAnimation(animationPlaylist[PlaylistIndex]);
    }

    public void PlayPrevious()
    {
        if (!RunningPlaylist)
        {
            return;
        }

        if(PlaylistIndex <= 0)
        {
            return;
        }

        PlaylistIndex--;

        // This steps back over a delay entry, except at index 0, so the opening delay can still be
        // replayed. For example, from index 1 the playlist goes back to 0 and plays the delay.
        if (PlaylistIndex > 0 && animationPlaylist[PlaylistIndex].AnimationValue == CharacterViewer.AnimationDelay.AnimationValue)
        {
            PlaylistIndex--;
        }

        SelectAnimation(animationPlaylist[PlaylistIndex]);
    }

    public void StopPlaylist()
    {
        // The guard makes repeated stops harmless and keeps the toggle from being reset twice.
        if (!RunningPlaylist)
        {
            return;
        }
        RunningPlaylist = false;
        CharacterViewer.RunDelayFrames = false;
        // This restores the viewer to the play bar's last state animation, because a delay entry
        // never moves that index.
        SetPlayBarLastAnimation();
        AnimationPlayBar.AnimationEditor.EditButton.interactable = true;
        EditPlayAllToggle.ToggleInteractable(true);

        AnimationPlayBar.ToggleVideoMode(false);
        // The toggle is switched off in code, so its visuals are refreshed explicitly.
        PlayAllToggle.IsOn = false;
        PlayAllToggle.UpdateToggleSelection();
    }

    public void SetPlayBarLastAnimation()
    {
        CharacterViewerStateAnimationElement element = (CharacterViewerStateAnimationElement)AnimationButtons.Slots.Find(x =>
        {
            // CurrentStateAnimationIndex is read as a position in animationlist, which
            // SelectAnimation keeps aligned for non-delay entries.
            return x.Item.AnimationData.AnimationValue == animationlist[AnimationPlayBar.CurrentStateAnimationIndex];
        }).Item;
        if (element != null)
        {
            element.Select(true);
            CharacterViewer.CurrentAnimation = element.AnimationData;
            AnimationPlayBar.SetCurrentStateAnimation(AnimationPlayBar.CurrentStateAnimationIndex, CharacterViewer.CurrentAnimation.AnimationValue);
            AnimationPlayBar.AnimationEditor.AnimationIDChanged();
        }
    }

    public void RemoveFromPlaylist(int index)
    {
        // The index counts the leading delay entry. PlaylistIndex is not adjusted.
        animationPlaylist.RemoveAt(index);
    }

    #endregion


}
