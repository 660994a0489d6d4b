/*
 * Betting screen that registers bet-result handlers, fills character containers with players and
 * tournament NPCs, and reads UI input every frame. The intro-animation event opens the side panel
 * in round mode and starts a countdown; when it ends, round betting is disabled and the HUD
 * switches to match mode. SetBet forwards to the betting manager by mode, and ConfirmBets places
 * the round or match bet, whose responses show winner messages. Initialize must run first, since
 * it registers the handlers and wires the chips to this HUD.
 */
using System.Collections.Generic;
using Quantum;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;

public class BettingHUD : SRMonoBehaviour
{
    public BetWinnerMessage RoundWinnerMessage;
    public BetWinnerMessage MatchWinnerMessage;
    public TMP_Text CurrencyText;
    public TMP_Text MatchWin;
    public TMP_Text RoundWin;
    public ScreenFooterButton HideButton;
    public ScreenFooterButton ConfirmButton;
    public Image TimerFill;

    [Header("Side Panel")]
    public Animator SidePanelAnimator;
    public UINavigator SidePanelNavigator;
    public UINavigationElement RoundToggle;
    public UINavigationElement MatchToggle;
    
    [Header("Chips scroller")]
    public BettingAmountSelector BettingAmountSelector;
    public List<BettingChipSelector> ChipSelectors;
    public List<BettingCharacterContainer> BettingContainers;

    public LocalizedString HideString;
    public LocalizedString ConfirmString;
    public LocalizedString WinBetString;

    /// <summary>
    /// Chooses which betting manager calls SetBet and ConfirmBets use: match when true, round when
    /// false.
    /// </summary>
    public bool MatchBetMode { get; set; }

    public bool SidePanelActive { get; set; }

    public float MaxBetTime = 5f;

    /// <summary>
    /// Value of the last selected chip, returned by GetChip; it is 1 until a chip is selected.
    /// </summary>
    private int selectedChip = 1;

    /// <summary>
    /// Index of the container that held a match bet when it was confirmed; once the match bet is
    /// sent, SetMode re-enables only this container.
    /// </summary>
    private int sendBetIndex;

    private bool timerRunning;
    private float currentTimer;

    private StellarInputSystem inputSystem { get { return StellarManager.Instance.InputSystem; } }

    /// <summary>
    /// Subscribes to both bet responses and the intro-animation event before initializing the
    /// betting manager. It then gives every chip a reference to this HUD, so selecting a chip
    /// reaches SetChip.
    /// </summary>
    public void Initialize()
    {
        onlineManager.BettingManager.MatchBetResponse += MatchBetResult;
        onlineManager.BettingManager.RoundBetResponse += RoundBetResult;
        QuantumEvent.Subscribe<EventShowIntroAnimation>(this, LockRoundBetting);
        onlineManager.BettingManager.Initialize();
        onlineManager.BettingManager.SetData();
        foreach (BettingChipSelector chip in ChipSelectors)
        {
            chip.SetData(this);
        }
    }

    public void SetColor(StellarCharacterData characterData)
    {

    }

    /// <summary>
    /// Restarts the timer at MaxBetTime with a full fill, enables and highlights the round toggle,
    /// switches to round mode and opens the side panel.
    /// </summary>
    private void LockRoundBetting(EventShowIntroAnimation callback)
    {
        currentTimer = MaxBetTime;
        timerRunning = true;

        if (TimerFill != null)
            TimerFill.fillAmount = 1f;
        
        RoundToggle.Enabled = true;
        RoundToggle.HighlightThisElement();
        MatchBetMode = false;

        OpenSidePanel();
    }
    
    /// <summary>
    /// When the countdown runs out, the round toggle is disabled and the HUD moves to match mode.
    /// With timerRunning false, Option2 can no longer switch back.
    /// </summary>
    private void HandleTimerFinished()
    {
        timerRunning = false; 
        TimerFill.fillAmount = 0f;

        RoundToggle.Enabled = false;

        MatchToggle.HighlightThisElement();
        
        SetMode(true);
    }

    /// <summary>
    /// A match result closes the side panel. Messages appear only for positive amounts, so zero or
    /// a negative amount shows nothing.
    /// </summary>
    private void MatchBetResult(int amount)
    {
        CloseSidePanel();
        
        if (amount > 0)
            MatchWinnerMessage.Show(amount);
    }
    
    private void RoundBetResult(int amount)
    {   
        if (amount > 0)
            RoundWinnerMessage.Show(amount);
    }
    
    /// <summary>
    /// Fills containers in order: online players first, then the NPCs of the current tournament
    /// room, then hides any left over. For example, 2 players, 1 NPC and 6 containers give indices
    /// 0–1 for players, 2 for the NPC, and 3–5 hidden. The list must hold at least as many
    /// containers as players plus NPCs.
    /// </summary>
    public void SetRoundData()
    {
        List<Photon.Realtime.Player> playersList = onlineManager.GetPlayersList(true);

        int i = 0;
        foreach (Photon.Realtime.Player player in playersList)
        {
            string nickName = player.NickName;

            BettingContainers[i].Initialize(onlineManager.Properties.GetPlayerCharacter(player), nickName, this);
            BettingContainers[i].SetData();
            i++;
        }

        TournamentData tournamentData = onlineManager.TournamentManager.GetTournamentData();

        List<NPCData> npcs = tournamentData.GetCurrentTournamentPhase().RoomsData[onlineManager.TournamentManager.CurrentRoomID].NPCs;
        foreach (NPCData npc in npcs)
        {
            // An NPC's character string is hashed for the container, while a player's character
            // comes from the online properties.
            HashString charID = new HashString(npc.Character);

            BettingContainers[i].Initialize(charID.Hash, npc.Nickname, this);
            BettingContainers[i].SetData();
            i++;
        }

        for (;i != BettingContainers.Count; i++)
        {
            BettingContainers[i].ToggleElement(false);
        }
    }

    /// <summary>
    /// While the timer runs, it counts down in scaled time and moves the fill from 1 to 0; for
    /// example, MaxBetTime 5 with 2 s elapsed gives 0.6. Option2, Cancel and Confirm are checked as
    /// an else-if chain, so at most one acts per frame, while the bumpers are read independently.
    /// </summary>
    public void Update()
    {
        if(timerRunning)
        {
            currentTimer -= Time.deltaTime;
            TimerFill.fillAmount = currentTimer / MaxBetTime;
        
            if (currentTimer <= 0f) 
                HandleTimerFinished();
        }
        
        if(inputSystem.GetUIInputDown(UIKey.Option2, "", false))
        {
            if(!timerRunning)
                return;
            
            // Switches between round and match mode only during the countdown, then refreshes the
            // containers.
            MatchBetMode = !MatchBetMode;
            SetMode(MatchBetMode);
            SetRoundData();
        }
        else if (inputSystem.GetUIInputDown(UIKey.Cancel, "", false))
        {
            if (SidePanelActive)
            {
                CloseSidePanel();
                inputSystem.CleanAllInputDevices();
            }
        }
        else if (inputSystem.GetUIInputDown(UIKey.Confirm, "", true))
        {
            // The first Confirm opens the panel; Confirm while it is open places the bets.
            if(!SidePanelActive)
                OpenSidePanel();
            else
            {
                ConfirmBets();
            }
        }

        // The bumpers scroll the chip carousel whether or not the side panel is open.
        if (stellarInputSystem.GetUIInputDown(UIKey.BumperR, "", false))
        {
            BettingAmountSelector.Next();
        }
        
        if  (stellarInputSystem.GetUIInputDown(UIKey.BumperL, "", false))
        {
            BettingAmountSelector.Previous();
        }
    }

    /// <summary>
    /// In match mode, once the match bet has been sent, every container is disabled, unhighlighted
    /// and refreshed, and only the one at sendBetIndex is re-enabled and highlighted. Round mode
    /// re-enables all containers.
    /// </summary>
    public void SetMode(bool matchMode)
    {
        MatchBetMode = matchMode;
        
        if(MatchBetMode)
        {
            if (onlineManager.BettingManager.MatchBettingData.BetSend)
            {
                foreach (var element in BettingContainers)
                {
                    element.Enabled = false;
                    element.ToggleHighlight(false);

                    element.SetData();
                }
                
                BettingContainers[sendBetIndex].Enabled = true;
                BettingContainers[sendBetIndex].HighlightThisElement();
            }
            
            MatchToggle.HighlightThisElement();
            RoundToggle.ToggleHighlight(false);
        }
        else
        {
            foreach (var element in BettingContainers)
            {
                element.Enabled = true;
            }
            
            MatchToggle.ToggleHighlight(false);
            RoundToggle.HighlightThisElement();
        }
    }

    /// <summary>
    /// Routes the bet to the match or round call by mode, then refreshes the displayed totals.
    /// </summary>
    public void SetBet(string playerId, int amount)
    {
        if (MatchBetMode)
        {
            onlineManager.BettingManager.SetMatchBet(playerId, amount);
        }
        else
        {
            onlineManager.BettingManager.SetRoundBet(playerId, amount);
        }

        UpdateCurrencyDisplay();
    }

    /// <summary>
    /// Shows the balance minus the amounts held by all containers, and puts that total into the
    /// confirm label. For example, 1000 currency with bets of 50 and 20 shows 930 and a label
    /// formatted with 70.
    /// </summary>
    public void UpdateCurrencyDisplay()
    {
        int currency = onlineManager.BettingManager.GetCurrencyAmount();

        int betAmount = 0;
        foreach(BettingCharacterContainer element in BettingContainers)
        {
            betAmount += element.amount;
        }
        
        ConfirmButton.ButtonText.text = string.Format(ConfirmString.GetLocalizedString(), betAmount.ToString());
        
        currency -= betAmount;
        
        CurrencyText.text = currency.ToString();
    }

    public void SetChip(int amount)
    {
        selectedChip = amount;
    }

    public int GetChip()
    {
        return selectedChip;
    }

    /// <summary>
    /// In match mode, containers with no amount are disabled, and sendBetIndex ends on the last
    /// container with a positive amount, which SetMode uses after the bet is sent.
    /// </summary>
    public void ConfirmBets()
    {
        if(MatchBetMode)
        {
            foreach (var element in BettingContainers)
            {
                if (element.amount <= 0)
                {
                    element.Enabled = false;
                }
                else
                {
                    sendBetIndex = BettingContainers.IndexOf(element);
                }
            }

            onlineManager.BettingManager.PlaceMatchBet();
        }
        else
        {
            onlineManager.BettingManager.PlaceRoundBet();
        }
    }

    /// <summary>
    /// The guard keeps repeated calls from firing Show again. Opening also switches input to the
    /// "betting" UI mode.
    /// </summary>
    public void OpenSidePanel()
    {
        if(SidePanelActive)
        {
            return;
        }
        
        SidePanelActive = true;
        SidePanelNavigator.EnableNavigation(true);
        SidePanelAnimator.SetTrigger("Show");
        inputSystem.SetInputMode("betting", InputContext.UI, "", 0f);
    }

    public void CloseSidePanel()
    {
        if(!SidePanelActive)
        {
            return;
        }
        
        SidePanelActive = false;
        SidePanelNavigator.EnableNavigation(false);
        SidePanelAnimator.SetTrigger("Hide");
    }

    public void Hide()
    {
        CloseSidePanel();
    }

    /// <summary>
    /// Removes the bet-response handlers added in Initialize, so the manager stops calling into
    /// this destroyed object.
    /// </summary>
    private void OnDestroy()
    {
        onlineManager.BettingManager.MatchBetResponse -= MatchBetResult;
        onlineManager.BettingManager.RoundBetResponse -= RoundBetResult;
    }
}
