/*
 * Runs the in-match HUD for a race mode. Initialize subscribes to simulation events, and the
 * handlers show, hide or reset per-character indicators and two animators as the match starts,
 * counts down, knocks characters out and ends or resets rounds. Indicators come from pooled
 * inspector lists, and each character being set up claims the first one not yet initialized.
 * OnUpdate rebuilds the players' screen rectangles on a timer and passes them to one character HUD
 * per tick in turn. A bot-knockout prompt is armed by a delayed coroutine in offline matches where
 * only bots remain, and it is cleared on round end, reset, restart and reload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Quantum;
using Cinemachine;

public class SpeedRunnersMatchHUD : StellarGameModeHUD
{
  public Animator MatchElementsAnimator;
  public Animator CountdownAnimator;
  public RectTransform CanvasRect;
  public PauseMenu PauseMenu;
  public EmotesManager EmotesManager;
  public HUDIntroAnimation HUDIntroAnimation;
  public HUDEndAnimation HUDEndAnimation;
  public TutorialDialogueHUD DialogueHUD;
  public GameObject RoundSpeechBubble;
  public GameObject WinnerSpeechBubble;
  public GameObject ChatPrompt;
  public GameObject CharacterIndicatorsContainer;
  public GameObject CharacterNameIndicatorsContainer;
  public GameObject DangerIndicatorsContainer;
  public BettingHUD BettingHUD;
  /// <summary>
  /// Assigned from outside this class. The lookup methods iterate it without a null check, so it
  /// must be set before they are called.
  /// </summary>
  public List<CharacterHUD> ActiveCharacterHUDs { get; set; }

  public List<CharacterIndicator> CharacterIndicators;
  public List<CharacterNameIndicator> CharacterNameIndicators;
  public List<DangerIndicator> DangerIndicators;
  public GameObject DestroyBotsPrompt;
  /// <summary>
  /// Read only in online matches. It stops the bot-knockout prompt from being armed.
  /// </summary>
  protected bool isSpectator = false;

  /// <summary>
  /// Set true by AllowKnockOut once its delay has passed, and it gates the Option1 input in
  /// OnUpdate. DisableBotsKnockOut clears it.
  /// </summary>
  protected bool onlyBotsAlive = false;
  /// <summary>
  /// Handle of the pending AllowKnockOut coroutine. A non-null value means the delay is still
  /// running, which prevents a second coroutine from starting.
  /// </summary>
  protected Coroutine knockoutBots;

  protected DataManager dataManager { get { return GameManager.Instance.DataManager; } }
  protected SettingsManager settingsManager { get { return GameManager.Instance.SettingsManager; } }
  protected SaveManager saveManager { get { return GameManager.Instance.SaveManager; } }
  protected OnlineManager onlineManager { get { return GameManager.Instance.OnlineManager; } }
  protected SimulationManager simulationManager { get { return GameManager.Instance.SimulationManager; } }
  protected UIManager uiManager { get { return GameManager.Instance.UIManager; } }
  protected GameStateManager gameStateManager { get { return GameManager.Instance.GameStateManager; } }
  protected MatchResourcesManager matchResourcesManager { get { return GameManager.Instance.MatchResourcesManager; } }
  protected AudioManager audioManager { get { return GameManager.Instance.AudioManager; } }
  protected SceneLoader sceneLoader { get { return GameManager.Instance.SceneLoader; } }
  protected GameModeManager gameModeManager { get { return GameManager.Instance.GameModeManager; } }
  protected FileLoadingManager fileLoadingManager { get { return GameManager.Instance.FileLoadingManager; } }

  /// <summary>
  /// Counts down from the interval, so player rectangles are rebuilt about 20 times a second, the
  /// first time 0.05 s after updates begin.
  /// </summary>
  private float playerRectanglesUpdateTimer = playerRectanglesUpdateInterval;
  private const float playerRectanglesUpdateInterval = 0.05f;
  /// <summary>
  /// Screen-space boxes around each player, rebuilt by OnUpdate and handed to
  /// CharacterHUD.CalculateTransparency.
  /// </summary>
  private List<Rect> playerRects = new List<Rect>();
  /// <summary>
  /// Index of the character HUD whose transparency is recalculated on the next tick, cycling
  /// through ActiveCharacterHUDs.
  /// </summary>
  private int activeCharacterHUDTransparencyUpdate = 0;
  /// <summary>
  /// One HUD is recalculated per 0.1 s tick, so with four active HUDs each one refreshes every 0.4
  /// s.
  /// </summary>
  private float transparencyUpdateTimer = transparencyUpdateInterval;
  private const float transparencyUpdateInterval = 0.1f;
  /// <summary>
  /// Maps the two flags to a trigger name: shown gives "Show", or "Visible" when immediate; hidden
  /// gives "Hide", or "Hidden" when immediate. The animator's controller must define all four
  /// triggers.
  /// </summary>
  public void ToggleMatchElementsVisibility(Animator animator, bool state, bool immediate = false)
  {
    string targetState = "";
    if (state)
    {
      if (immediate)
      {
        targetState = "Visible";
      }
      else
      {
        targetState = "Show";
      }
    }
    else
    {
      if (immediate)
      {
        targetState = "Hidden";
      }
      else
      {
        targetState = "Hide";
      }

    }

    animator.SetTrigger(targetState);
  }


  /// <summary>
  /// Online it counts the list returned by onlineManager; offline it counts the local players. The
  /// starting NPCs are added in both cases, so 2 local players and 2 NPCs give 4.
  /// </summary>
  protected int GetTotalPlayersInMatch()
  {
    int count = 0;

    if (onlineSystem.OnlineActive)
    {
      count = onlineManager.GetPlayersList(true).Count;
    }
    else
    {
      count = dataSystem.LocalPlayers.Count;
    }

    count += dataSystem.MatchData.MatchNPC.StartNPC.Count;

    return count;
  }


  protected virtual void OnMatchStart(EventMatchStarted callback)
  {
    // Only the countdown animates in here. The remaining match elements wait until
    // OnCountdownFinished.
    ToggleMatchElementsVisibility(CountdownAnimator, true, false);
  }

  protected virtual void OnCountdownFinished(EventCountdownFinished callback)
  {
    ToggleMatchElementsVisibility(MatchElementsAnimator, true);
  }

  public override void Initialize()
  {
    base.Initialize();

    // The chat box is turned off for every match and turned back on below only when online.
    uiManager.ChatBoxManager?.DisableChatBox();

    QuantumEvent.Subscribe<EventMatchStarted>(listener: this, handler: (callback) => OnMatchStart(callback));
    QuantumEvent.Subscribe<EventCountdownFinished>(listener: this, handler: (callback) => OnCountdownFinished(callback));
    QuantumEvent.Subscribe<EventShowDialogue>(listener: this, handler: (callback) => ShowDialogue(callback));
    QuantumEvent.Subscribe<EventShowRaceRoundEndMessage>(listener: this, handler: (callback) => OnShowRaceRoundEndMessage(callback));
    QuantumEvent.Subscribe<EventOnResetRaceRound>(listener: this, handler: (callback) => OnResetRaceRound(callback));
    QuantumEvent.Subscribe<EventRoundStart>(listener: this, handler: (callback) => OnRaceRoundStart(callback));
    QuantumEvent.Subscribe<EventOnCharacterKnockOut>(this, OnCharacterKnockOut);
    QuantumEvent.Subscribe<EventShowIntroAnimation>(this, MatchStart);

    StellarEvents.CharacterCreated += OnCharacterCreation;
    GameEvents.PlayerLeftDuringMatch += PlayerLeftDuringMatch;


    gameStateManager.MatchStart();

    if (onlineSystem != null && onlineSystem.OnlineActive)
    {
      // Spectator status is only known online. Offline it keeps its default of false.
      isSpectator = onlineManager.Properties.GetPlayerIsSpectator();

      ChatBoxManager _chatBoxManager = uiManager.ChatBoxManager;

      _chatBoxManager.ChatPrompt = ChatPrompt;
      // The background Image is taken from the first child of ChatPrompt, so that hierarchy must
      // keep a child containing an Image.
      _chatBoxManager.PromptBackground = ChatPrompt.transform.GetChild(0).GetComponentInChildren<Image>();

      _chatBoxManager?.EnableChatBox();
      _chatBoxManager.IsPlaying = true;
      _chatBoxManager?.UpdateDisplayConfig(_chatBoxManager.DefaultMatchConfig);
    }

    if (DestroyBotsPrompt != null)
    {
      DestroyBotsPrompt.SetActive(false);
    }

    if (HUDIntroAnimation != null)
    {
      HUDIntroAnimation.Initialization();
    }

    if (PauseMenu != null)
    {
      PauseMenu.Initialize();
    }

    if (EmotesManager != null)
    {
      EmotesManager.Initialize(this);
    }

    // All pooled indicators start inactive, and InitializeCharacterIndicator activates the ones it
    // claims. Only the name-indicator list is null-checked, so the other two lists must be
    // assigned.
    foreach (CharacterIndicator ci in CharacterIndicators)
    {
      ci.gameObject.SetActive(false);
    }

    if (CharacterNameIndicators != null)
    {
      foreach (CharacterNameIndicator cni in CharacterNameIndicators)
      {
        cni.gameObject.SetActive(false);
      }
    }

    foreach (DangerIndicator di in DangerIndicators)
    {
      di.gameObject.SetActive(false);
    }

    // Both animators snap to hidden with no transition, so the countdown can animate in when the
    // match starts.
    ToggleMatchElementsVisibility(MatchElementsAnimator, false, true);
    ToggleMatchElementsVisibility(CountdownAnimator, false, true);
  }

  protected StellarSimulationSystem stellarSimulationSystem { get { return StellarManager.Instance.SimulationSystem; } }
  protected StellarCameraSystem stellarCameraSystem { get { return StellarManager.Instance.CameraSystem; } }

  protected override void OnUpdate()
  {
    base.OnUpdate();

    //* Activate bot knockout
    if (DestroyBotsPrompt != null && inputSystem.GetUIInputDown(UIKey.Option1, "") && onlyBotsAlive && !onlineSystem.OnlineActive && gameStateManager.CountPlayersAlive() > 1)
    {
      // Offline, once the prompt is armed and more than one player is still alive, Option1 sends
      // the NPC toggle command. It then disarms the prompt so that the command is sent only once.
      CommandToggleNPCs command = new CommandToggleNPCs();
      simulationSystem.SendCommand(command);
      DisableBotsKnockOut();
    }

    if (playerRectanglesUpdateTimer > 0f)
    {
      playerRectanglesUpdateTimer -= Time.deltaTime;

      // The timer is reset to the interval as soon as it crosses zero, so the outer check only
      // fails before the first update.
      if (playerRectanglesUpdateTimer <= 0f)
      {
        playerRectanglesUpdateTimer = playerRectanglesUpdateInterval;

        // The list is cleared even when there is no camera, so the HUDs then receive an empty set
        // of rectangles.
        playerRects.Clear();
        Camera cam = stellarCameraSystem.Camera;

        if (cam != null)
        {
          foreach (PlayerSimulationData player in stellarSimulationSystem.CurrentPlayers)
          {
            // Uses only each player's first character. Players with no center reference point are
            // left out of the rectangles.
            CharacterReferencePoint refPoint = (player.Characters[0].StellarCharacterManager as SpeedRunnersCharacterManager).CenterReferencePoint;
            if (refPoint == null)
            {
              continue;
            }

            Vector3 playerPos = refPoint.transform.position;
            Vector3 playerBox = refPoint.GetPlayerBox();
            // playerBox holds half extents. extremaA is the box's top-left world corner and
            // extremaB is its bottom-right.
            Vector2 extremaA = new Vector2(playerPos.x - playerBox.x, playerPos.y + playerBox.y);
            Vector2 extremaB = new Vector2(playerPos.x + playerBox.x, playerPos.y - playerBox.y);
            extremaA = cam.WorldToScreenPoint(extremaA);
            extremaB = cam.WorldToScreenPoint(extremaB);

            // For example, screen corners (100,300) and (140,220) give a width of 40 and a height
            // of 80.
            float res_w = Mathf.Abs(extremaA.x - extremaB.x);
            float res_h = Mathf.Abs(extremaA.y - extremaB.y);
            // The rect's position is the box's screen center, not a corner: (100+20, 300-40) =
            // (120,260) in the example, with size (40,80).
            Rect playerRect = new Rect(new Vector2(extremaA.x + (res_w * 0.5f), extremaA.y - (res_h * 0.5f)), new Vector2(res_w, res_h));
            playerRects.Add(playerRect);
          }
        }
      }
    }

    if (ActiveCharacterHUDs != null && ActiveCharacterHUDs.Count > 0)
    {
      if (transparencyUpdateTimer > 0f)
      {
        transparencyUpdateTimer -= Time.deltaTime;

        if (transparencyUpdateTimer <= 0f)
        {
          transparencyUpdateTimer = transparencyUpdateInterval;
          // Only one HUD recalculates per tick, always against the most recently built rectangles.
          ActiveCharacterHUDs[activeCharacterHUDTransparencyUpdate].CalculateTransparency(playerRects);

          activeCharacterHUDTransparencyUpdate++;

          if (activeCharacterHUDTransparencyUpdate >= ActiveCharacterHUDs.Count)
          {
            activeCharacterHUDTransparencyUpdate = 0;
          }
        }
      }

      // Every HUD animates every frame, so fades stay smooth while their targets update only
      // periodically.
      for (int i = 0; i < ActiveCharacterHUDs.Count; i++)
      {
        ActiveCharacterHUDs[i].AnimateTransparency();
      }
    }
  }

  /// <summary>
  /// Clean resets each character and danger indicator before it is hidden. Name indicators are not
  /// touched, and both animators snap to hidden.
  /// </summary>
  public override void Reload()
  {
    base.Reload();

    uiManager.ChatBoxManager?.DisableChatBox();

    foreach (CharacterIndicator ci in CharacterIndicators)
    {
      ci.Clean();
      ci.gameObject.SetActive(false);
    }

    foreach (DangerIndicator di in DangerIndicators)
    {
      di.Clean();
      di.gameObject.SetActive(false);
    }

    gameStateManager.MatchStart();

    DisableBotsKnockOut();

    ToggleMatchElementsVisibility(MatchElementsAnimator, false, true);
    ToggleMatchElementsVisibility(CountdownAnimator, false, true);

    if (this.EmotesManager != null)
    {
      EmotesManager.ResetEmotesForGameplay();
    }
  }
  public virtual void OnRestart()
  {
    DisableBotsKnockOut();

    if (this.EmotesManager != null)
    {
      EmotesManager.ResetEmotesForGameplay();
    }
  }

  public virtual void OnExit()
  {
    uiManager.ChatBoxManager?.DisableChatBox();
  }

  /// <summary>
  /// Empty hook for derived HUDs.
  /// </summary>
  protected virtual void OnCharacterCreation(StellarCharacterData characterData)
  {

  }

  /// <summary>
  /// Every character claims a free name indicator. Only a local player's character also claims a
  /// character indicator and a danger indicator. When a pool has no uninitialized entry, that
  /// indicator is silently skipped.
  /// </summary>
  public void InitializeCharacterIndicator(StellarCharacterData characterData)
  {
    bool isLocal = simulationSystem.IsLocalPlayer(characterData.PlayerRef);
    CharacterHUD hud = GetCharacterHUD(characterData.EntityRef);

    CharacterNameIndicator cni = CharacterNameIndicators?.Find(x => !x.Initialized);
    if (cni != null)
    {
      cni.Initialize(characterData.StellarCharacter, ((SpeedRunnersCharacterManager)characterData.StellarCharacterManager).CharacterIndicatorPoint, CanvasRect, uiManager.GetCharacterNickname(characterData), isLocal);
      cni.SetState(IndicatorState.Indicator);
    }

    if (isLocal)
    {
      SpeedRunnersCharacterManager characterManager = (SpeedRunnersCharacterManager)characterData.StellarCharacterManager;

      CharacterIndicator ci = CharacterIndicators.Find(x => !x.Initialized);
      if (ci != null)
      {
        ci.Initialize(characterData.StellarCharacter, characterManager.CharacterIndicatorPoint, CanvasRect);

        if (hud != null)
        {
          // ColorsData is indexed by the character's SpawnOrder, so it needs an entry for every
          // spawn slot.
          ci.AliveSprite = hud.ColorsData[characterData.StellarCharacter.SpawnOrder].CharacterIndicator;
          ci.PlayerIcon.sprite = hud.ColorsData[characterData.StellarCharacter.SpawnOrder].CharacterIndicator;
        }

        ci.gameObject.SetActive(true);
        ci.SetState(IndicatorState.Indicator);
      }

      DangerIndicator di = DangerIndicators.Find(x => !x.Initialized);
      if (di != null)
      {
        di.Initialize(characterData.StellarCharacter, characterManager.CharacterIndicatorPoint, CanvasRect);
        di.gameObject.SetActive(true);
      }
    }
  }

  protected virtual void OnCharacterKnockOut(EventOnCharacterKnockOut callback)
  {
    // The knocked-out character's indicator switches to its Death state, and its danger indicator
    // is hidden.
    CharacterIndicator ci = CharacterIndicators.Find(x => x.Character.Entity == callback.Entity);
    if (ci != null && ci.Initialized)
    {
      ci.SetState(IndicatorState.Death);
    }

    DangerIndicator di = DangerIndicators.Find(x => x.Character.Entity == callback.Entity);
    if (di != null && di.Initialized)
    {
      di.gameObject.SetActive(false);
    }

    // Arms the bot prompt only offline, for non-spectators, with no coroutine pending, and while
    // more than one player is alive but only bots remain.
    if (DestroyBotsPrompt != null && gameStateManager.OnlyBotsAlive() && !isSpectator && knockoutBots == null && gameStateManager.CountPlayersAlive() > 1 && !onlineSystem.OnlineActive)
    {
      knockoutBots = StartCoroutine(AllowKnockOut());
    }
  }

  protected virtual void PlayerLeftDuringMatch(List<StellarCharacterData> characters)
  {

  }

  protected virtual void MatchStart(EventShowIntroAnimation callback)
  {
    // In solo matches only, the first initialized character and danger indicators are shown at the
    // intro.
    if (gameStateManager.SoloMatch())
    {
      CharacterIndicators.Find(x => x.Initialized)?.Show();
      DangerIndicators.Find(x => x.Initialized)?.gameObject.SetActive(true);
    }
  }

  public virtual void ShowDialogue(EventShowDialogue callback)
  {
    if (DialogueHUD != null)
    {
      DialogueHUD.Show();
      DialogueHUD.ShowDialogue(callback);
    }
  }

  public virtual void OnShowRaceRoundEndMessage(EventShowRaceRoundEndMessage callback)
  {
    // Restores initialized indicators to their normal state and disarms the bot prompt. Unlike
    // ShowRaceRoundEndMessage, it does not reset the danger timers.
    foreach (CharacterIndicator ci in CharacterIndicators)
    {
      if (ci.Initialized)
      {
        ci.SetState(IndicatorState.Indicator);
      }
    }

    foreach (DangerIndicator di in DangerIndicators)
    {
      if (di.Initialized)
      {
        di.gameObject.SetActive(true);
      }
    }

    DisableBotsKnockOut();
  }

  /// <summary>
  /// Marks the winner, zooms the camera and plays the round animation. It then restores indicators
  /// and restarts the timers of initialized danger indicators.
  /// </summary>
  public virtual void ShowRaceRoundEndMessage(EntityRef winnerEntity, int roundsWon, int totalStars = 3)
  {
    HUDEndAnimation.WinnerEntity = winnerEntity;
    HUDEndAnimation.SetRoundWinnerFlagVisibility(HUDEndAnimation.WinnerEntity, true);
    HUDEndAnimation.ZoomInCamera(HUDEndAnimation.WinnerEntity);

    StellarCharacterData characterData = simulationManager.StellarSystem.GetCharacter(HUDEndAnimation.WinnerEntity);
    HUDEndAnimation.ShowRoundFinishedAnimation(characterData, roundsWon, totalStars);

    foreach (CharacterIndicator ci in CharacterIndicators)
    {
      if (ci.Initialized)
      {
        ci.SetState(IndicatorState.Indicator);
      }
    }

    foreach (DangerIndicator di in DangerIndicators)
    {
      if (di.Initialized)
      {
        di.gameObject.SetActive(true);
        di.ResetTimer();
      }
    }

    DisableBotsKnockOut();
  }


  public virtual void ShowRaceEndMessage(EntityRef winnerEntity, int roundsWon, int totalStars = 3)
  {
    // Closes the report window first if it is open, then hides the blastzone HUD before the final
    // animation, which is passed true.
    if (uiManager.ReportWindow.gameObject.activeSelf)
    {
      uiManager.ReportWindow.Hide();
    }

    HUDEndAnimation.WinnerEntity = winnerEntity;
    HUDEndAnimation.SetRoundWinnerFlagVisibility(winnerEntity, true);
    HUDEndAnimation.ZoomInCamera(winnerEntity);

    GetComponentInChildren<BlastzoneHUD>()?.gameObject.SetActive(false);

    StellarCharacterData characterData = simulationManager.StellarSystem.GetCharacter(winnerEntity);
    HUDEndAnimation.ShowRoundFinishedAnimation(characterData, roundsWon, totalStars, true);

    foreach (CharacterIndicator ci in CharacterIndicators)
    {
      if (ci.Initialized)
      {
        ci.SetState(IndicatorState.Indicator);
        // The state is set before deactivation, so the indicator reappears in its normal state if
        // it is shown again.
        ci.gameObject.SetActive(false);
      }
    }

    foreach (DangerIndicator di in DangerIndicators)
    {
      di.gameObject.SetActive(false);
    }

    DisableBotsKnockOut();
  }

  protected virtual void OnResetRaceRound(EventOnResetRaceRound callback)
  {
    foreach (CharacterIndicator ci in CharacterIndicators)
    {
      if (ci.Initialized)
      {
        ci.SetState(IndicatorState.Indicator);
      }
    }

    foreach (DangerIndicator di in DangerIndicators)
    {
      // Activates every danger indicator here, initialized or not.
      di.gameObject.SetActive(true);
    }

    DisableBotsKnockOut();
  }

  protected virtual void OnRaceRoundStart(EventRoundStart callback)
  {
    if (gameStateManager.SoloMatch())
    {
      CharacterIndicators.Find(x => x.Initialized)?.Show();
    }
  }

  /// <summary>
  /// Linear search that returns the first HUD whose nickname matches, or null if none does.
  /// </summary>
  public CharacterHUD GetCharacterHUDByNickname(string playerNickname)
  {
    foreach (CharacterHUD ch in ActiveCharacterHUDs)
    {
      if (ch.Character.Nickname == playerNickname)
      {
        return ch;
      }
    }

    return null;
  }

  public CharacterHUD GetCharacterHUD(EntityRef entity)
  {
    foreach (CharacterHUD ch in ActiveCharacterHUDs)
    {
      if (ch.Character.Entity == entity)
      {
        return ch;
      }
    }

    return null;
  }

  protected void TurnOffWinnings(CharacterHUD hud)
  {
    // Looks for a child at the path Container/Winnings. If the HUD has no such child, nothing
    // happens.
    Transform _winnings = hud.transform.Find("Container/Winnings");

    if (_winnings != null)
    {
      _winnings.gameObject.SetActive(false);
    }
  }

  protected IEnumerator AllowKnockOut()
  {
    // The prompt appears one second after the knockout that armed it. Clearing the handle
    // afterwards allows a later knockout to arm it again.
    yield return new WaitForSeconds(1f);

    if (DestroyBotsPrompt != null)
    {
      DestroyBotsPrompt.SetActive(true);
    }

    onlyBotsAlive = true;
    knockoutBots = null;
  }

  protected void DisableBotsKnockOut()
  {
    if (knockoutBots != null)
    {
      // The coroutine is stopped before the handle is cleared, so a pending delay cannot show the
      // prompt after disarming.
      StopCoroutine(knockoutBots);
    }

    if (DestroyBotsPrompt == null)
    {
      return;
    }

    DestroyBotsPrompt.SetActive(false);
    onlyBotsAlive = false;
    knockoutBots = null;
  }

  protected virtual void OnDestroy()
  {
    StellarEvents.CharacterCreated -= OnCharacterCreation;
    GameEvents.PlayerLeftDuringMatch -= PlayerLeftDuringMatch;
    // Clears the UI manager's reference to this HUD.
    uiManager.MatchHUD = null;
  }

  public virtual void OnResultsScreen()
  {

  }

  public bool GetVisibilityState()
  {
    // Adds a CanvasGroup if one is missing. A new group has alpha 1, so this then reports visible.
    // A partial fade reports hidden.
    CanvasGroup cg = GetComponent<CanvasGroup>();
    if (cg == null) { cg = gameObject.AddComponent<CanvasGroup>(); }
    return (cg.alpha == 1f);
  }

  /// <summary>
  /// Changes only the alpha, so a hidden HUD keeps its raycast and interaction settings.
  /// </summary>
  public void SetVisibility(bool visibilityState)
  {
    CanvasGroup cg = GetComponent<CanvasGroup>();
    if (cg == null) { cg = gameObject.AddComponent<CanvasGroup>(); }
    if (visibilityState)
    {
      cg.alpha = 1;
    }
    else
    {
      cg.alpha = 0;
    }
  }

  protected override void OnPlayersInputEnabled(EventOnPlayersInputEnabled callback)
  {
    base.OnPlayersInputEnabled(callback);
  }
}
