/*
 * Race HUD for campaign matches. On top of the base race HUD it shows campaign dialogue when the
 * simulation raises a dialogue event, resets character panels on reload, and on exit clears the
 * active chapter before returning to the main menu.
 */
using System;
using Quantum;
using UnityEngine;

public class CampaignMatchHUD : RaceMatchHUD
{
    public CampaignDialogueMediaHUD CampaignDialogueHUD;
    
    public CampaignManager campaignManager { get => GameManager.Instance.DataManager.CampaignManager; }

    public override void Initialize()
    {
        base.Initialize();
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventPlayCampaignDialogue>(this, OnPlayCampaignDialogue);
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
    }

    /// <summary>
    /// After the base reload, each active panel is marked uninitialized, hidden and cleared of
    /// knock-out visuals, so it has to be initialized again before it reacts to knock-outs.
    /// </summary>
    public override void Reload()
    {
        base.Reload();
        foreach (var activeCharacterHUD in ActiveCharacterHUDs)
        {
            activeCharacterHUD.Initialized = false;
            activeCharacterHUD.gameObject.SetActive(false);
            activeCharacterHUD.ResetVisuals();
            HUDEndAnimation.ResetCamera();
        }
    }

    /// <summary>
    /// Clears the active chapter first. The Campaign transition context is set only in CampaignRace
    /// mode, and it is set before GoToMainMenu so the menu transition can see it.
    /// </summary>
    public override void OnExit()
    {
        campaignManager.ActiveChapter = null;
        if (gameModeSystem.CurrentGameModeID == GameModeID.CampaignRace)
        {
            dataManager.TransitionContext = TransitionContext.Campaign;
        }
        
        audioManager.StellarSystem.StopAllMusic();
        uiManager.GoToMainMenu(true);
    }

    private void OnPlayCampaignDialogue(EventPlayCampaignDialogue callback)
    {
        CampaignDialogueHUD.Show();
        CampaignDialogueHUD.PlayCampaignDialogue();
    }
}
