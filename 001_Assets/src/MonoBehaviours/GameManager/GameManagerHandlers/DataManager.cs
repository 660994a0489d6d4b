/*
 * Holds shared data for the session: progression and transition references, the online region, the
 * current campaign manager and the game context. Initialize gives the match a new NPC holder and
 * clears the campaign manager. It also forwards custom log messages from the Quantum simulation to
 * CustomLog until the object is destroyed.
 */
using Quantum;
using System;
using UnityEngine;

public class DataManager : MonoBehaviour
{
    public ProgressionManager ProgressionManager;
    public TransitionContext TransitionContext;

    public string CurrentOnlineRegion;

    public CampaignManager CampaignManager { get; set; }
    public GameContext GameContext { get; private set; }

    public StellarDataSystem StellarSystem => StellarManager.Instance.DataSystem;

    public void Initialize()
    {
        StellarSystem.MatchData.MatchNPC = new MatchNPC();
        // After this the property stays null until something assigns a campaign manager.
        CampaignManager = null;
        QuantumEvent.Subscribe<EventCustomLogMessage>(listener: this, handler: QuantumCustomLogMessage);
    }

    private void QuantumCustomLogMessage(EventCustomLogMessage callback)
    {
        CustomLog.Print(callback.Message);
    }

    public void SetGameContext(GameContext context)
    {
        GameContext = context;
    }

    private void OnDestroy()
    {
        // Removes the listener so the event no longer reaches a destroyed object.
        QuantumEvent.UnsubscribeListener<EventCustomLogMessage>(this);
    }
}
