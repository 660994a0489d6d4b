/*
 * Plays an optional tutorial video beside each tutorial dialogue and lets the player switch
 * between the dialogue panel and a full-screen video panel. OnShowDialogue releases any earlier
 * clip, returns to the dialogue screen and starts an asynchronous Addressables load whose
 * completion callback assigns and plays the clip. UpdateScreen routes input by the active
 * subscreen, and ChangeSubScreen restarts playback on every switch.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

public class MechanicTutorialDialogueHUD : TutorialDialogueHUD
{
    public GameObject DialoguesPanel;
    public GameObject FullScreenVideoPanel;
    public VideoPlayer VideoPlayer;
    public GameObject[] VideoOutputs;

    private SubScreen activeScreen;

    private enum SubScreen
    {
        Dialogues,
        FullScreenVideo
    }

    private void OnDestroy()
    {
        ClearVideos();
        if (videoOperationHandle.IsValid())
        {
            videoOperationHandle.Release();
        }
    }

    /// <summary>
    /// Handle of the current dialogue's clip load; it is released before a new load starts and
    /// again on destroy, so loaded clips are freed.
    /// </summary>
    private AsyncOperationHandle<VideoClip> videoOperationHandle;

    /// <summary>
    /// On success the clip is assigned, played and its outputs shown; on failure the outputs stay
    /// hidden and an error is logged.
    /// </summary>
    private void OnVideoLoaded(AsyncOperationHandle<VideoClip> operation)
    {
        if (operation.Status == AsyncOperationStatus.Succeeded)
        {
            VideoPlayer.gameObject.SetActive(true);
            VideoPlayer.clip = operation.Result;
            VideoPlayer.Play();
            ToggleVideoOutputs(true);
        }
        else
        {
            ToggleVideoOutputs(false);
            Debug.LogError("Failed to load video");
        }
    }

    private void ClearVideos()
    {
        VideoPlayer.Stop();
        VideoPlayer.clip = null;
        ToggleVideoOutputs(false);
    }

    /// <summary>
    /// Stop followed by Play restarts the assigned clip from its beginning, so each subscreen
    /// switch replays the video.
    /// </summary>
    private void ResetVideos()
    {
        VideoPlayer.Stop();
        VideoPlayer.Play();
        ToggleVideoOutputs(true);
    }

    private void ToggleVideoOutputs(bool visibleState)
    {
        for (int i = 0; i < VideoOutputs.Length; i++)
        {
            VideoOutputs[i].SetActive(visibleState);
        }
    }

    

    /// <summary>
    /// Both panels are hidden first so only the target panel ends up visible; an unknown value
    /// leaves both hidden.
    /// </summary>
    void ChangeSubScreen(SubScreen targetScreen)
    {
        activeScreen = targetScreen;

        DialoguesPanel.SetActive(false);
        FullScreenVideoPanel.SetActive(false);

        switch (activeScreen)
        {
            case SubScreen.Dialogues:
                DialoguesPanel.SetActive(true);
                ResetVideos();
                break;
            case SubScreen.FullScreenVideo:
                FullScreenVideoPanel.SetActive(true);
                ResetVideos();
                break;
            default:
                break;
        }
    }

    void UpdateFullScreenDialoguePanel()
    {
        if (IsDialogueActive)
        {
            // Cancel or a left click leaves the full-screen video only while a dialogue is still
            // active.
            if (inputSystem.GetUIInputDown(UIKey.Cancel) || inputSystem.IsMouseLeftClickPressed())
            {
                ChangeSubScreen(SubScreen.Dialogues);
            }
        }
    }

    public override void UpdateScreen()
    {
        switch (activeScreen)
        {
            case SubScreen.Dialogues:
                // Option2 opens the full-screen video instead of advancing the dialogue on that
                // frame.
                if (inputSystem.GetUIInputDown(UIKey.Option2))
                {
                    ChangeSubScreen(SubScreen.FullScreenVideo);
                }
                else
                {
                    UpdateDialoguePanel();
                }
                break;
            case SubScreen.FullScreenVideo:
                UpdateFullScreenDialoguePanel();
                break;
            default:
                break;
        }
    }

    protected override void OnShowDialogue(TutorialSectionDialogue sectionDialogue)
    {
        base.OnShowDialogue(sectionDialogue);
        ClearVideos();
        if (videoOperationHandle.IsValid())
        {
            videoOperationHandle.Release();
        }
        ChangeSubScreen(SubScreen.Dialogues);

        // A dialogue without a video reference starts no load, so the player keeps no clip after
        // the clear above.
        if (sectionDialogue.VideoReference != null)
        {
            videoOperationHandle = Addressables.LoadAssetAsync<VideoClip>(sectionDialogue.VideoReference);
            videoOperationHandle.Completed += OnVideoLoaded;
        }
    }

    protected override void OnDialogueEnd()
    {
        base.OnDialogueEnd();
        // Ending the dialogue stops playback; the loaded asset stays held until the next dialogue
        // or destroy releases it.
        ClearVideos();
    }
}
