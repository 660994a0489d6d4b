/*
 * Builds and updates the on-screen panel for one racer: nickname, portrait and shadow, a color set
 * chosen by spawn order, boost bar, held item, round-win medals and, in Collectors mode, a score.
 * Initialize must run first, because it stores the character, fills the visuals and subscribes to
 * Quantum events. Every per-character handler compares the event's entity with Character.Entity
 * and ignores the others. The caller decides overlap with CalculateTransparency and then calls
 * AnimateTransparency each frame, which eases the CanvasGroup alpha toward the stored targetAlpha.
 */
using System;
using System.Collections.Generic;
using Quantum;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class CharacterHUD : SRMonoBehaviour
{
    /// <summary>
    /// One color set per spawn slot, picked through GetColorData by Character.SpawnOrder.
    /// Initialize applies Background and Medal to the panel and uses ShadowColor to tint the
    /// portrait shadow once its sprite loads.
    /// </summary>
    [Serializable]
    public struct CharacterColorData
    {
        public Color ShadowColor;
        public Sprite Background;
        public Sprite EmoteBackground;
        public Sprite Medal;
        public Sprite CharacterIndicator;
    }
    
    /// <summary>
    /// Alpha used while any player rect overlaps this panel; the panel returns to full alpha (1)
    /// when nothing overlaps.
    /// </summary>
    [Range(0,1)]
    public float TransparencyLevel = 0.1f;
    public List<CharacterColorData> ColorsData;
    public TMP_Text NicknameText;
    public TMP_Text NicknameShadowText;
    public Image Background;
    public Image CharacterIcon;
    public Image CharacterIconShadow;
    public RectTransform RectTransform;
    public CanvasGroup CanvasGroup;
    public CharacterBoostBar BoostBar;
    public CharacterItemHUD ItemsHUD;
    public GameplayEmote Emote;
    public StellarUIAnimator EmoteAnimator;
    public Color CharacterIconKOColor = new Color(0.3f, 0.3f, 0.3f, 1);
    public List<CharacterHUDMedalSlot> Medals;
    public GameObject ScreenStatic;
    public GameObject Highlight;
    public BadgePlatformIcon BadgePlatformIcon;
    
    [Header("Game Mode Specific Containers")]
    public GameObject WinsContainer;
    public GameObject ItemContainer;
    public GameObject CollectorsScoreContainer;
    
    [Header("Collectors")]
    public TextMeshProUGUI CollectorScoreText;
    public Animator CollectorScoreAnimator;
    
    private ItemBubbleHUD itemBubbleHUD;
    /// <summary>
    /// Written by CalculateTransparency and read by AnimateTransparency, so the overlap test and
    /// the fade can run at different rates.
    /// </summary>
    private float targetAlpha = 1f;
    
    /// <summary>
    /// Only the boost subscription handle is kept; DisableHUD passes it to Unsubscribe to remove
    /// that listener.
    /// </summary>
    private DispatcherSubscription boostEvent;
    
    /// <summary>
    /// Set true as the last step of Initialize and checked by OnCharacterKnockOut;
    /// CampaignMatchHUD.Reload sets it back to false.
    /// </summary>
    public bool Initialized { get; set; }
    public StellarCharacter Character { get; set; }
    
    /// <summary>
    /// Precondition: StellarCharacterManager must be a SpeedRunnersCharacterManager. The `as` cast
    /// gives null for any other type, and the item bubble lines that follow use the result
    /// directly.
    /// </summary>
    public void Initialize(StellarCharacterData characterData)
    {
        Character = characterData.StellarCharacter;
        // Sets the bar to zero immediately, so a reused panel does not animate down from the
        // previous racer's boost.
        BoostBar.SetValue(0, true);
        gameObject.SetActive(true);
        
        ItemsHUD.Initialize(Character.Entity);
        SetRoundsWon(0);
        
        // Hides medal slots that the match rules cannot fill. For example, with RoundsAmount 3 and
        // five slots, indices 3 and 4 are deactivated.
        for (int i = dataManager.StellarSystem.MatchData.MatchRules.RoundsAmount; i < Medals.Count; i++)
        {
            Medals[i].gameObject.SetActive(false);
        }

        var characterManager = characterData.StellarCharacterManager as SpeedRunnersCharacterManager;
        itemBubbleHUD = characterManager.ItemBubbleIndicator;
        itemBubbleHUD.Initialize(Character.Entity);

        var costumeIndex = characterData.GameEntity.CostumeIndex;
        var characterInfo = stellarData.CharactersDetails.GetCharacterDetails(Character.CharacterID);
        NicknameText.text = uiManager.GetCharacterNickname(characterData);
        NicknameShadowText.text = NicknameText.text;
        // costumeIndex comes from the game entity and must be a valid index into this character's
        // Costumes list.
        var characterHUDSprite = characterInfo.Costumes[costumeIndex].HUDSprite;
        var assetLoadHandle = stellarFileLoadingSystem.LoadSprite(characterHUDSprite);
        // The load is asynchronous, so the icon keeps its previous sprite until Completed fires.
        assetLoadHandle.Completed += handle =>
        {
            CharacterIcon.sprite = (Sprite)handle.Result;
        };
        
        var characterShadowSprite = characterInfo.HUDShadowSprite;
        var shadowAssetLoadHandle = stellarFileLoadingSystem.LoadSprite(characterShadowSprite);
        shadowAssetLoadHandle.Completed += handle =>
        {
            if (CharacterIconShadow != null)
            {
                CharacterIconShadow.sprite = (Sprite)handle.Result;
                // The shadow color is looked up again when the load completes, using the
                // SpawnOrder current at that moment.
                CharacterIconShadow.color = GetColorData(Character.SpawnOrder).ShadowColor;
            }
        };

        // GetColorData falls back to the first entry when SpawnOrder is past the end of
        // ColorsData.
        var characterColorData = GetColorData(Character.SpawnOrder);
        
        Background.sprite = characterColorData.Background;
        foreach (var medal in Medals)
        {
            medal.SetupMedalSprite(characterColorData.Medal);
        }
        
        if (BadgePlatformIcon != null)
        {
            BadgePlatformIcon.SetWithNickname(characterData.StellarCharacter.Nickname);
        }

        // These subscriptions receive events for every character; each handler filters by entity.
        boostEvent = QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventCharacterBoostUpdated>(this, OnCharacterBoostUpdated);
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventOnCharacterKnockOut>(this, OnCharacterKnockOut);
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventOnResetRaceRound>(this, OnResetRaceRound);
        
        // Runs before Initialized is set, so the mode containers are already configured when the
        // panel counts as ready.
        SetupGameModeVisuals();

        Initialized = true;
    }

    private void SetupGameModeVisuals()
    {
        // Collectors mode swaps the wins (medal) container for the score container. Every other
        // mode shows wins and items and hides the score.
        if (stellarGameModeSystem.CurrentGameModeID == GameModeID.Collectors)
        {
            WinsContainer.SetActive(false);
            ItemContainer.SetActive(true);
            CollectorsScoreContainer.SetActive(true);
            
            CollectorScoreText.text = "0";
            // The score listener is added only in Collectors mode, so OnCollectorScoreUpdate never
            // runs in other modes.
            QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventOnCollectorScoreUpdate>(this, OnCollectorScoreUpdate);
        }
        else
        {
            WinsContainer.SetActive(true);
            ItemContainer.SetActive(true);
            CollectorsScoreContainer.SetActive(false);
        }
    }

    public void CalculateTransparency(List<Rect> playerRects)
    {
        bool shouldBeTransparent = false;
        
        Rect playerRect = new Rect();
        // Check if any point of playerRects is inside the indicator's rect
        for (int i = 0; i < playerRects.Count; i++)
        {
            playerRect = playerRects[i];
            if (RectTransformUtility.RectangleContainsScreenPoint(RectTransform, new Vector2(playerRect.xMin, playerRect.yMin))
                ||
                RectTransformUtility.RectangleContainsScreenPoint(RectTransform, new Vector2(playerRect.xMax, playerRect.yMin))
                ||
                RectTransformUtility.RectangleContainsScreenPoint(RectTransform, new Vector2(playerRect.xMax, playerRect.yMax))
                ||
                RectTransformUtility.RectangleContainsScreenPoint(RectTransform, new Vector2(playerRect.xMin, playerRect.yMax)))
            {
                shouldBeTransparent = true;
                break;
            }
        }
        
        // With TransparencyLevel 0.1, a single overlapping corner sets the target to 0.1; with no
        // overlaps it goes back to 1.
        targetAlpha = shouldBeTransparent ? TransparencyLevel : 1.0f;
    }

    /// <summary>
    /// At 5 alpha units per second, fading from 1 to 0.1 takes 0.9 / 5 = 0.18 s. The method only
    /// steps once per call, so it has to be called every frame to finish.
    /// </summary>
    public void AnimateTransparency()
    {
        // Smoothly animate the canvas group's alpha towards the target alpha
        CanvasGroup.alpha = Mathf.MoveTowards(CanvasGroup.alpha, targetAlpha, Time.deltaTime * 5f); // Adjust the multiplier for desired speed
    }

    void OnCollectorScoreUpdate(EventOnCollectorScoreUpdate callback)
    {
        if (Character.Entity != callback.Entity)
        {
            return;
        }
        
        // Clears any pending trigger before setting it again, so each score update queues exactly
        // one "ScoreUpdate" request.
        CollectorScoreAnimator.ResetTrigger("ScoreUpdate");
        CollectorScoreAnimator.SetTrigger("ScoreUpdate");
        CollectorScoreText.text = callback.Score.ToString();
    }

    void OnCharacterBoostUpdated(EventCharacterBoostUpdated callback)
    {
        if (Character.Entity != callback.Entity)
        {
            return;
        }
        
        // Boost is a Quantum fixed-point value; AsFloat converts it for the float-based bar, and
        // immediate skips the bar's own easing.
        BoostBar.SetValue(callback.Boost.AsFloat, true);
    }
    
    /// <summary>
    /// Hides every medal, then shows the first `rounds` slots, capped at Medals.Count. For example,
    /// SetRoundsWon(2) with five slots shows indices 0 and 1.
    /// </summary>
    public void SetRoundsWon(int rounds)
    {
        foreach (var medal in Medals)
        {
            medal.ToggleMedal(false);
        }

        for (int i = 0; i < rounds && i < Medals.Count; i++)
        {
            if (Medals[i] != null)
            {
                Medals[i].ToggleMedal(true);
            }
        }
    }

    /// <summary>
    /// Deactivates the panel and removes only the boost listener stored in boostEvent.
    /// </summary>
    public void DisableHUD()
    {
        gameObject.SetActive(false);
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Unsubscribe(boostEvent);
    }

    void OnCharacterKnockOut(EventOnCharacterKnockOut callback)
    {
        if (Character.Entity != callback.Entity)
        {
            return;
        }

        // Knock-out events that arrive before Initialize finishes, or after Reload clears
        // Initialized, leave the visuals unchanged.
        if (!Initialized)
        {
            return;
        }
        
        ScreenStatic.SetActive(true);
        CharacterIcon.color = CharacterIconKOColor;
    }

    /// <summary>
    /// Has no entity filter: a round reset clears the static and grey tint on every panel.
    /// </summary>
    void OnResetRaceRound(EventOnResetRaceRound callback)
    {
        ScreenStatic.SetActive(false);
        CharacterIcon.color = Color.white;
    }

    /// <summary>
    /// Gives the same visual reset as a round-reset event without needing one;
    /// CampaignMatchHUD.Reload calls it.
    /// </summary>
    public void ResetVisuals()
    {
        ScreenStatic.SetActive(false);
        CharacterIcon.color = Color.white;
    }

    /// <summary>
    /// An out-of-range order uses the first color set. For example, with 4 entries, spawnOrder 5
    /// returns ColorsData[0].
    /// </summary>
    public CharacterColorData GetColorData(int spawnOrder)
    {
        if (ColorsData.Count <= spawnOrder)
        {
            return ColorsData[0];
        }
        return ColorsData[spawnOrder];
    }
}
