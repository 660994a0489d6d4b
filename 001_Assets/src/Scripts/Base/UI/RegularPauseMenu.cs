/*
 * Full pause menu used during matches, built on PauseMenu. Show also hides the character HUD and
 * emote prompts, fades out the round banner, and blends to a pause camera placed further along z
 * than the active one. Hide closes every sub-menu at once, restores those elements, drops the
 * pause camera and puts back the brain's blend time after BlendTime. Buttons that open a sub-menu
 * set ExitPauseWithCancel to false, and HideSubPanel sets it back. Conditional buttons are shown
 * or hidden once in Initialize, based on the online state and the game mode.
 */
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Quantum;
using System.Collections;
using UnityEngine.Rendering;

/// <summary>
/// Inspector entry for one pause button that is shown only for the listed game modes under an
/// online condition.
/// </summary>
[System.Serializable]
public struct PauseMenuConditionalElement
{
    public OnlineCondition OnlineCondition;
    public HashString[] GameModes;
    public UINavigationElement NavigationElement;

    /// <summary>
    /// Shows the element only if the online condition passes and gameModeID is in GameModes. For
    /// example, OfflineOnly while online hides it whatever the modes are, BothOnlineAndOffline with
    /// the mode listed shows it, and an empty GameModes always hides it.
    /// </summary>
    public void EvaluateGameModeVisibility(HashString gameModeID)
    {
        bool isPassingOnlineCondition = false;

        if (OnlineCondition == OnlineCondition.BothOnlineAndOffline)
        {
            isPassingOnlineCondition = true;
        }
        else
        {
            if (StellarManager.Instance.OnlineSystem.OnlineActive)
            {
                if(OnlineCondition == OnlineCondition.OnlineOnly)
                {
                    isPassingOnlineCondition = true;
                }
            }
            else
            {
                if (OnlineCondition == OnlineCondition.OfflineOnly)
                {
                    isPassingOnlineCondition = true;
                }
            }
        }

        if (isPassingOnlineCondition)
        {
            for (int i = 0; i < GameModes.Length; i++)
            {
                if (gameModeID == GameModes[i])
                {
                    NavigationElement.ToggleElement(true);
                    return;
                }
            }
        }

        NavigationElement.ToggleElement(false);
    }
}

public class RegularPauseMenu : PauseMenu
{
    public Animator StandardCharacterHUDAnimator;
    public Animator ExtendedCharacterHUDAnimator;
    public ScreenFooter Footer;
    public Volume PauseEffect;
    public CanvasGroup RoundWinnerBanner;
    /// <summary>
    /// Starts empty, so Initialize loops zero times when no elements are set.
    /// </summary>
    public PauseMenuConditionalElement[] ConditionalElements = new PauseMenuConditionalElement[0];
    public EmotesManager EmotesManager;
    /// <summary>
    /// Set alongside PauseActive in this class's Show and Hide.
    /// </summary>
    public bool IsPauseActive = false;
    [SerializeField] GameObject ReportBugButton;

    protected MainMenu mainMenu => GameManager.Instance.UIManager.MainMenu;
    UIManager uiManager => GameManager.Instance.UIManager;
    OnlineManager onlineManager => GameManager.Instance.OnlineManager;
    DataManager dataManager => GameManager.Instance.DataManager; 

    [Header("Camera Settings")]
    public CinemachineVirtualCamera PauseCamera;
    public float CameraZoomOffset = 0.8f;
    public float BlendTime = 0.3f;
    /// <summary>
    /// The brain's blend time at Initialize, which ResetDefautTimeBlend puts back after Show
    /// replaces it.
    /// </summary>
    float defaultBlendTime;	

    public override void Initialize()
    {
        base.Initialize();

        Footer.SetBackAction(true);
        Footer.ToggleFooterVisbility(false);

        // Priority zero keeps the pause camera from taking over until Show raises it to 99.
        PauseCamera.Priority = 0;
        defaultBlendTime = cameraSystem.CinemachineBrain.m_DefaultBlend.BlendTime;

        for (int i = 0; i < ConditionalElements.Length; i++)
        {
            // Evaluated only once here, so later changes in online state or game mode do not
            // update the buttons.
            ConditionalElements[i].EvaluateGameModeVisibility(gameModeSystem.CurrentGameModeID);
        }

        ExitPauseWithCancel = true;
    }

    //=== Button actions ===
    public void Restart()
    {
        // Hides first, which also unpauses when offline, before the HUD restarts the match.
        Hide();
        ExitPauseWithCancel = true;

        if (uiManager.MatchHUD != null)
        {
            uiManager.MatchHUD.OnRestart();
        }
    }

    public void ReturnToMainMenu()
    {
        Hide();

        if(uiManager.MatchHUD != null)
        {
            // Campaign-type modes set FromPause before OnExit runs.
            if (gameModeSystem.CurrentGameModeID == GameModeID.CampaignRace
            || gameModeSystem.CurrentGameModeID == GameModeID.CampaignHazardsRace
            || gameModeSystem.CurrentGameModeID == GameModeID.CampaignLapsRace
            || gameModeSystem.CurrentGameModeID == GameModeID.BossFight
            || gameModeSystem.CurrentGameModeID == GameModeID.EscapeRoom
            || gameModeSystem.CurrentGameModeID == GameModeID.EndlessFalcon
            || gameModeSystem.CurrentGameModeID == GameModeID.EndlessFrog)
            {
                dataManager.CampaignManager.FromPause = true;
            }

            uiManager.MatchHUD.OnExit();
        }

        if (StellarManager.Instance.OnlineSystem.OnlineActive && onlineManager.TournamentManager.TournamentActive)
        {
            onlineManager.TournamentManager.LeaveTournament();
        }

        //If is in Campaign and click exit during cutscene
        if (dataManager.CampaignManager != null && dataManager.CampaignManager.IsOnCutscene)
        {
            // Clears the chapter and the cutscene flag, then sends the player to the main menu
            // with the campaign transition context.
            dataManager.CampaignManager.ActiveChapter = null;
            dataManager.TransitionContext = TransitionContext.Campaign;
            dataManager.CampaignManager.IsOnCutscene = false;
            dataManager.CampaignManager.FromPause = true;
            uiManager.GoToMainMenu(true);
        }
    }

    //---- Warnings
    public void ShowLeaveRaceWarning()
    {
        // Turning off ExitPauseWithCancel keeps Pause and Cancel from closing the whole menu while
        // a warning or page is open; HideSubPanel turns it back on.
        ExitPauseWithCancel = false;
        ChangeSubMenu(PauseSubMenuID.LeaveRaceWarning);
    }

    public void ShowRestartRaceWarning()
    {
        ExitPauseWithCancel = false;
        ChangeSubMenu(PauseSubMenuID.RestartRaceWarning);
    }
    //----

    public void ShowPlayerList()
    {
        ExitPauseWithCancel = false;
        ChangeSubMenu(PauseSubMenuID.PlayerList);
    }

    public void ShowGameAdjustment()
    {
        ExitPauseWithCancel = false;
        ChangeSubMenu(PauseSubMenuID.GameAdjustments);
    }

    public void ShowSettings()
    {
        ExitPauseWithCancel = false;
        ChangeSubMenu(PauseSubMenuID.Settings);
    }
    
    public void HideSubPanel()
    {
        ExitPauseWithCancel = true;
        ChangeSubMenu(PauseSubMenuID.None);
    }

    public void ReportBug()
    {
        uiManager.ReportWindow.Show();
        // Subscribed after Show; ReportWindowsClosed removes itself and turns navigation back on
        // whatever isActive is.
        uiManager.ReportWindow.ReportWindowStateChanged += ReportWindowsClosed;
    }

    public void ReportWindowsClosed(bool isActive)
    {
        uiManager.ReportWindow.ReportWindowStateChanged -= ReportWindowsClosed;
        UINavigator.EnableNavigation(true);
    }

    public override void Show()
    {
        base.Show();
        IsPauseActive = true;

        Footer.ToggleFooterVisbility(true);
        
        if (EmotesManager != null)
        {
            EmotesManager.HidePreviewInmediate();
            EmotesManager.BottomPromptsContainer.SetActive(false);
        }

        if (StandardCharacterHUDAnimator != null && StandardCharacterHUDAnimator.isActiveAndEnabled)
        {
            StandardCharacterHUDAnimator.SetTrigger("Hide");
        }

        if (ExtendedCharacterHUDAnimator != null && ExtendedCharacterHUDAnimator.isActiveAndEnabled)
        {
            ExtendedCharacterHUDAnimator.SetTrigger("Hide");
        }

        if(RoundWinnerBanner != null)
        {
            RoundWinnerBanner.alpha = 0;
        }

        // Switches the brain to an EaseInOut blend of BlendTime, so the cut to the pause camera is
        // smoothed.
        cameraSystem.CinemachineBrain.m_DefaultBlend = new CinemachineBlendDefinition(CinemachineBlendDefinition.Style.EaseInOut, BlendTime); 

        // The camera is placed before its priority rises, so the blend starts from its final pose.
        UpdatePauseCamera();
        PauseCamera.Priority = 99;
    }

    public override void Hide()
    {
        base.Hide();
        IsPauseActive = false;

        foreach (var subMenu in SubMenus)
        {
            // Immediate, so no page waits on an animation after the menu closes; pages that are
            // already hidden return at once.
            subMenu.Hide(true);
        }

        if (EmotesManager != null)
        {
            EmotesManager.HidePreviewInmediate();
            EmotesManager.BottomPromptsContainer.SetActive(true);
        }

        Footer.ToggleFooterVisbility(false);

        if (StandardCharacterHUDAnimator != null && StandardCharacterHUDAnimator.isActiveAndEnabled)
        {
            StandardCharacterHUDAnimator.SetTrigger("Show");
        }

        if (ExtendedCharacterHUDAnimator != null && ExtendedCharacterHUDAnimator.isActiveAndEnabled)
        {
            ExtendedCharacterHUDAnimator.SetTrigger("Show");
        }

        if (RoundWinnerBanner != null)
        {
            RoundWinnerBanner.alpha = 1;
        }

        PauseCamera.Priority = 0;

        // Waits BlendTime seconds of scaled time, so the blend back finishes before the old
        // default blend returns.
        StartCoroutine(ResetDefautTimeBlend());
    }

    IEnumerator ResetDefautTimeBlend()
    {
        yield return new WaitForSeconds(BlendTime);

        cameraSystem.CinemachineBrain.m_DefaultBlend = new CinemachineBlendDefinition(CinemachineBlendDefinition.Style.EaseInOut, defaultBlendTime);
    }

    void UpdatePauseCamera()
    {		
		var pausePlayercameraPos = cameraSystem.ActiveCamera.transform.position;
		// z becomes z times (1 + CameraZoomOffset); with z = -10 and an offset of 0.8 it becomes
		// -18, and x and y stay unchanged.
		pausePlayercameraPos.z = pausePlayercameraPos.z + (pausePlayercameraPos.z * CameraZoomOffset);

		PauseCamera.transform.position = pausePlayercameraPos;

		// Uses the same field of view as the active camera, so only the distance differs.
		PauseCamera.m_Lens.FieldOfView = cameraSystem.ActiveCamera.VirtualCamera.m_Lens.FieldOfView;
    }
}
