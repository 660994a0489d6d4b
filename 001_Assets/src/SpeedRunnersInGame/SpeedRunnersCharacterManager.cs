/*
 * Drives the visual side of a character in the Quantum simulation. OnInstantiated subscribes to
 * voice-over events, asks the file loading manager to spawn the basic character model, chooses a
 * super speed trail preset and initializes the outline and trail managers. The model arrives later
 * through the static CharacterInstanced event, matched by an operation ID taken from the parent
 * object's name. Each simulation update copies the super speed flag into the trail manager and
 * records the character's height. On destroy the spawned model is removed unless the match's game
 * mode is one of the listed modes.
 */
using System;
using Photon.Realtime;
using Quantum;
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.Localization;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public class SpeedRunnersCharacterManager : StellarCharacterManager
{
    [Header("Points")]
    public GameObject ScaleObject;
    public CharacterReferencePoint CenterReferencePoint;
    public Transform CharacterIndicatorPoint;
    [Header("Basic Character")]
    public Animator BasicCharacterAnimator;
    public GameObject BasicCharacter;
    public SpeedRunnersCharacterTrailManager TrailManager;
    public Vector3 LastDirection;
    public Transform RootTransform;
    public StellarUIAnimator RoundWinnerFlagAnimator;
    public ItemBubbleHUD ItemBubbleIndicator;
    public CharacterOutlineManager OutlineManager;
    
    [Header("Data")]
    public SpeedRunnersCharacterVOData VOData;

    public Vector3 LastPosition;

    private bool isTrailActive;
    private Transform rotationPivotTransform;
    private Transform rotationOffsetTransform;
    /// <summary>
    /// World-space y of the collision box center, refreshed in OnUpdate.
    /// </summary>
    private float playerHeight;
    /// <summary>
    /// Set to the parent object's name when spawning; CharacterInstanced ignores results carrying
    /// any other operation ID.
    /// </summary>
    private string spawnCharacterOperationID;
    
    #region Singleton Accessors
    protected SaveManager saveManager => GameManager.Instance.SaveManager;
    protected UIManager uiManager => GameManager.Instance.UIManager;
    protected OnlineManager onlineManager => GameManager.Instance.OnlineManager;
    protected SimulationManager simulationManager => GameManager.Instance.SimulationManager;
    private FileLoadingManager fileLoadingManager => GameManager.Instance.FileLoadingManager;
    protected GameStateManager gameStateManager => GameManager.Instance.GameStateManager;
    #endregion

    private void Awake()
    {
        // CenterReferencePoint's transform needs at least one child, since GetChild(0) throws
        // otherwise; the winner flag starts hidden.
        rotationPivotTransform = CenterReferencePoint.GetComponent<Transform>();
        rotationOffsetTransform = rotationPivotTransform.GetChild(0);
        RoundWinnerFlagAnimator.gameObject.SetActive(false);
    }

    public override void OnInstantiated(Frame frame)
    {
        base.OnInstantiated(frame);
        // The dispatcher hands every EventNotifyVOCharacterEvent to this handler, so
        // OnVOEventNotified does its own entity filtering.
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe(this, new DispatchableHandler<EventNotifyVOCharacterEvent>(OnVOEventNotified));
        LastPosition = transform.position;
        LastDirection = Vector3.forward;

        // The character's ID is converted to its hash value, which is what the file loading
        // manager receives.
        int characterId = CharacterID.GetHashString(Data.CharacterID).Hash;
        SpawnBasicCharacter(characterId);

        var stellarCharacterData = simulationManager.StellarSystem.GetCharacter(CharacterEntity.EntityRef);
        var superSpeedPreset = uiManager.PlayerCustomizationData.Trails[0].SuperSpeedPreset; //We'll give the default badge trail if not found, should never happen
        // NPCs keep the default preset; players use the trail from their customization, read from
        // online properties when online and from the local save otherwise.
        if (!stellarCharacterData.IsNPC())
        {
            Player player = gameStateManager.GetPlayerFromNickname(stellarCharacterData.StellarCharacter.Nickname);
            if (onlineManager.StellarSystem.OnlineActive)
            {
                // Online, a player not found by nickname also keeps the default preset.
                if (player != null)
                {
                    PlayerCustomization playerCustomization = onlineManager.Properties.GetPlayerCustomization(player);
                    BadgeTrailData trail = uiManager.PlayerCustomizationData.GetTrail(playerCustomization.TrailID);
                    // A default BadgeTrailData from GetTrail is treated as an unknown trail ID and
                    // leaves the current preset in place.
                    if (!trail.Equals(default(BadgeTrailData)))
                    {
                        superSpeedPreset = trail.SuperSpeedPreset;
                    }
                }
            }
            else
            {
                BadgeTrailData trail = uiManager.PlayerCustomizationData.GetTrail(saveManager.Data.PlayerCustomization.TrailID);
                if (!trail.Equals(default(BadgeTrailData)))
                {
                    superSpeedPreset = trail.SuperSpeedPreset;
                }
            }
        }
        
        OutlineManager.Initialize(stellarCharacterData);
        // The local-player flag decides whether the opponents' trail setting applies in the trail
        // manager's Update.
        TrailManager.Initialize(superSpeedPreset, simulationManager.StellarSystem.IsLocalPlayer(Data.PlayerRef));

    }

    private void OnVOEventNotified(EventNotifyVOCharacterEvent callback)
    {
        // Events for other entities are ignored; a missing VOData asset is logged and the event
        // dropped.
        if (callback.Entity != CharacterEntity.EntityRef) return;
        if (VOData == null)
        {
            Debug.LogError("Error: No VO Data has been assigned");
            return;
        }
        VOData.StartGameplayEvent(callback.Entity, callback.VOEvent);
    }

    public void SpawnBasicCharacter(int characterID)
    {
        spawnCharacterOperationID = transform.parent.name;
        int costumeIndex = Data.GameEntity.CostumeIndex;
        // The event is static and shared by all characters, so each handler compares the operation
        // ID and unsubscribes itself once its own model arrives.
        FileLoadingManager.CharacterInstanced += CharacterInstanced;
        fileLoadingManager.SpawnBasicCharacter(spawnCharacterOperationID, characterID, costumeIndex, null);
    }

    private void CharacterInstanced(string operationID, GameObject characterGameObject, Animator characterAnimator)
    {
        if (spawnCharacterOperationID != operationID) return;
        FileLoadingManager.CharacterInstanced -= CharacterInstanced;
        BasicCharacterAnimator = characterAnimator;
        // The spawned model is kept inactive after it arrives.
        characterGameObject.SetActive(false);
        BasicCharacter = characterGameObject;
    }

    public override unsafe void OnUpdate(Frame frame, GameEntity* gameEntity)
    {
        base.OnUpdate(frame, gameEntity);
        var settings = frame.SimulationConfig.GetSpeedRunnersSettingsData(frame);
        if (TrailManager != null)
        {
            // The flag is copied on every simulation update; the trail manager's Update turns the
            // trail on or off from it.
            if (frame.TryGetSpeedRunnersCharacter(gameEntity->Entity, out var speedRunnersCharacter))
            {
                TrailManager.HasSuperSpeed = speedRunnersCharacter->HasSuperSpeed;
            }

            if (frame.TryGetTransform(gameEntity->Entity, out var transform) &&
                frame.TryGetPhysicsBody(gameEntity->Entity, out var physicsBody))
            {
                // Height is the transform's y plus the collision box center's y; e.g. a position y
                // of 3 with a center y of 0.5 gives 3.5. Only computed when TrailManager is set.
                playerHeight = transform->Position.ToUnityVector2().y + physicsBody->ECB.Center().ToUnityVector2().y;
            }
        }
    }

    private void OnDestroy()
    {
        // The model is destroyed here only for game modes outside this list; in the listed modes
        // BasicCharacter stays in the scene when this manager goes away.
        HashString gameMode = dataSystem.MatchData.MatchRules.GameMode;
        if (BasicCharacter != null && (gameMode != GameModeID.TournamentMode &&
                                       gameMode != GameModeID.Race &&
                                       gameMode != GameModeID.RaceTutorial &&
                                       gameMode != GameModeID.TimedRace &&
                                       gameMode != GameModeID.PlatformFight &&
                                       gameMode != GameModeID.LapsRace &&
                                       gameMode != GameModeID.Collectors &&
                                       gameMode != GameModeID.HazardsRace &&
                                       gameMode != GameModeID.CampaignRace &&
                                       gameMode != GameModeID.EscapeRoom &&
                                       gameMode != GameModeID.BossFight &&
                                       gameMode != GameModeID.EndlessFalcon &&
                                       gameMode != GameModeID.EndlessFrog &&
                                       gameMode != GameModeID.CampaignLapsRace &&
                                       gameMode != GameModeID.CampaignHazardsRace))
        {
            Destroy(BasicCharacter);
        }
    }
}
