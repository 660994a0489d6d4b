/*
 * Runs a character animation viewer on top of an offline deterministic simulation. Awake starts
 * the match and audio banks, and when the simulation reports it has started, the class subscribes
 * to the loading-finished and end events. Spawn methods create the player character, an optional
 * CPU and an instigator entity. LoadCharacterData reuses or builds a per-character list of
 * animation entries taken from the state machine's PlayAnimation behaviours. PlayAnimation resets
 * the scene for one entry through simulation commands. After that, repeated calls to
 * GetAnimationProgress advance a frame counter once per verified frame and fire scripted inputs,
 * extra settings and the state change in frame order, then either replay through Update or raise
 * AnimationFinished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Photon.Deterministic;
using Quantum;
using UnityEngine;
using UnityEngine.Events;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

public class CharacterViewer : StellarTestRunner
{
    public GameObject CPUExtraSettingsHeader;
    public RectTransform CPUExtraSettingsContainer;
    public GameObject GeneralExtraSettingsHeader;
    public RectTransform GeneralExtraSettingsContainer;
    /// <summary>
    /// Created in Start only when CharacterViewerData supplies a prefab for the panel type, so it
    /// stays null otherwise and the toggle and reset calls further down would fail.
    /// </summary>
    [NonSerialized] public CharacterViewerExtraSettings CPUExtraSettings;
    [NonSerialized] public CharacterViewerExtraSettings GeneralExtraSettings;
    /// <summary>
    /// Cursors into the current animation's general and CPU extra-setting lists. Each one only
    /// moves forward and is set back to zero by AnimationExtraSettingsRestart.
    /// </summary>
    private int settingIndex = 0;
    private int CPUSettingIndex = 0;
    /// <summary>
    /// Character records for players 0 and 1, cached when an animation starts so extra settings can
    /// target their entities.
    /// </summary>
    private StellarCharacterData mainCharacter;
    private StellarCharacterData CPUCharacter;

    /// <summary>
    /// Instantiates the two extra-settings panels under their containers. The boolean passed to
    /// SetSettings marks the CPU panel (true) versus the general one (false).
    /// </summary>
    private void Start()
    {
        var generalExtraSettings = CharacterViewerData.GetExtraSettings(CharacterViewerPanelType.GeneralSettings);
        if (generalExtraSettings != null)
        {
            GeneralExtraSettings = Instantiate(generalExtraSettings, Vector3.zero, Quaternion.identity, GeneralExtraSettingsContainer);
            GeneralExtraSettings.SetSettings(this, false, GeneralExtraSettingsContainer);
        }
        
        var cpuExtraSettings = CharacterViewerData.GetExtraSettings(CharacterViewerPanelType.CPUSettings);
        if (cpuExtraSettings != null)
        {
            CPUExtraSettings = Instantiate(cpuExtraSettings, Vector3.zero, Quaternion.identity, CPUExtraSettingsContainer);
            CPUExtraSettings.SetSettings(this, true, CPUExtraSettingsContainer);
        }
    }
    
    /// <summary>
    /// Applies one timed extra setting to the CPU or the main character. Both branches build the
    /// same commands and differ only in the target entity. A setting ID other than the two matched
    /// here is ignored.
    /// </summary>
    void ExtraSettingsCall(
        CharacterViewerExtraSetting setting, 
        bool IsCPU)
    {
        // The predicted frame is used only to read the simulation config's pickup item list.
        var frame = QuantumRunner.Default.Game.Frames.Predicted;
        if (IsCPU)
        {
            if (setting.SettingID.Value == "AddSpeedBoost")
            {
                var speedCommand = new CommandAddSpeedBoost()
                {
                    EntityRef = CPUCharacter.EntityRef,
                    Amount = FPMathUtils.ToFP(setting.AmountSpecification)
                };
                simulationSystem.SendCommand(speedCommand);
            }
            else if (setting.SettingID.Value == "EquipItem" && frame.SimulationConfig.PickupItemUsageDatas.Length > (int)setting.AmountSpecification)
            {
                var itemToEquip = frame.SimulationConfig.PickupItemUsageDatas[(int)setting.AmountSpecification].ID.Hash;
                var equipItemCommand = new CommandEquipItem()
                {
                    EntityRef = CPUCharacter.EntityRef,
                    ItemHash = itemToEquip,
                };
                simulationSystem.SendCommand(equipItemCommand);
            }
        }
        else
        {
            if (setting.SettingID.Value == "AddSpeedBoost")
            {
                var speedCommand = new CommandAddSpeedBoost()
                {
                    EntityRef = mainCharacter.EntityRef,
                    Amount = FPMathUtils.ToFP(setting.AmountSpecification)
                };
                simulationSystem.SendCommand(speedCommand);
            }
            else if (setting.SettingID.Value == "EquipItem" && frame.SimulationConfig.PickupItemUsageDatas.Length > (int)setting.AmountSpecification)
            {
                var itemToEquip = frame.SimulationConfig.PickupItemUsageDatas[(int)setting.AmountSpecification].ID.Hash;
                var equipItemCommand = new CommandEquipItem()
                {
                    EntityRef = mainCharacter.EntityRef,
                    ItemHash = itemToEquip,
                };
                simulationSystem.SendCommand(equipItemCommand);
            }
        }
    }

    /// <summary>
    /// Returns the OptionID values of every configured extra-settings option, in the order
    /// CharacterViewerData stores them.
    /// </summary>
    public List<string> GetOptionStrings()
    {
        List<string> stringList = new List<string>();

        foreach (var dataOption in CharacterViewerData.ExtraSettingsOptions)
        {
            var option = dataOption;
            stringList.Add(option.OptionID.Value);
        }

        return stringList;
    }
    
    [Header("Data")] 
    public CharacterViewerData CharacterViewerData;
    public UnityEngine.AddressableAssets.AssetReference BaseCharacterAudioBank;
    public UnityEngine.AddressableAssets.AssetReference BaseStageAudioBank;
    public CharactersDetails CharactersDetails;
    public GameEntityDataAsset InstigatorGameEntityDataRef;
    public Quantum.AssetRefAttackDatasPool InstigatorAttackDatasPoolRef;
    public ControllerMapping SimulatedInputMapping;
    public CharacterViewerSimulatedController SimulatedDevice1;
    public CharacterViewerSimulatedController SimulatedDevice2;
    public CharacterViewerCPU ViewerCPU;
    public UnityEvent AnimationFinished;
    /// <summary>
    /// Builds a new delay entry of DefaultDelayFrames on every read, so callers never share an
    /// instance.
    /// </summary>
    public CharacterViewerAnimationData AnimationDelay
    {
        get
        {
            return CreateDelay(DefaultDelayFrames);
        }
    }

    /// <summary>
    /// The main character's PlayerRef cast to an int. It relies on LoadCharacterData having set
    /// stellarCharacter.
    /// </summary>
    public int CharacterIndex
    {
        get
        {
            return (int)stellarCharacter.PlayerRef;
        }
    }
    
    [Header("Map Coordinates")] 
    public Transform WorldTopLeft;
    public Transform WorldBottomRight;
    public Transform WorldZero;
    [NonSerialized] public CharacterViewerCharacterData CharacterData; 
    [NonSerialized] public CharacterViewerAnimationData CurrentAnimation;
    [NonSerialized] public bool RunningAnimation;
    [NonSerialized] public bool PausedAnimation;
    [NonSerialized] public bool RunDelayFrames;
    /// <summary>
    /// Default pause in frames after an entry. It is copied into PlayAllDelay for each generated
    /// animation and used as the duration of AnimationDelay.
    /// </summary>
    public int DefaultDelayFrames = 60;
    public int DefaultStartPlayListFrames = 180;
    /// <summary>
    /// Set by SpawnCharacter. It is the key used to find, create and register this character's
    /// viewer data.
    /// </summary>
    protected HashString selectedCharacterHashstring;
    private StellarCharacterData stellarCharacter;
    /// <summary>
    /// Filled by SaveInstigatorReference. Until that call finds the instigator, commands that
    /// target it carry the default EntityRef.
    /// </summary>
    private EntityRef instigatorEntityRef;
    /// <summary>
    /// Hash of the state machine's initial state. The character is forced back to it at the start
    /// and end of every entry and when a grab is still active.
    /// </summary>
    private int startHashState;
    /// <summary>
    /// Animation frame counter, advanced once per new verified frame in GetAnimationProgress and
    /// truncated to whole frames for all comparisons.
    /// </summary>
    private float currentAnimationProgress = 0f;
    /// <summary>
    /// Number of the last verified frame already counted, so repeated calls within one frame don't
    /// advance the counter twice.
    /// </summary>
    private int frameProgress = 0;

    /// <summary>
    /// Loop bookkeeping set by SetLoops. playLoop asks Update to restart CurrentAnimation on the
    /// next Unity frame.
    /// </summary>
    private bool hasLoops;
    private bool inmediateChange;
    /// <summary>
    /// startedState records that the entry's state change was sent; inDelayTime records that the
    /// end-of-duration cleanup already ran. Both are cleared by PlayAnimation.
    /// </summary>
    private bool startedState;
    private bool inDelayTime;
    private bool playLoop;
    private int loopCounter;

    private int actionIndex;
    /// <summary>
    /// Indices into CharacterViewerData.Characters registered by SetDataForSave, each index at most
    /// once.
    /// </summary>
    private List<int> saveIndexes = new List<int>();
    /// <summary>
    /// Inputs pressed by the most recent input entry of each simulated device, compared against the
    /// next entry to decide what is released and what is newly pressed.
    /// </summary>
    List<CharacterViewerSimulatedInput> lastInputs1 = new List<CharacterViewerSimulatedInput>();
    List<CharacterViewerSimulatedInput> lastInputs2 = new List<CharacterViewerSimulatedInput>();
    /// <summary>
    /// Position of the next unplayed entry in InputFrames and CPUInputFrames. Each entry is
    /// consumed once, in list order.
    /// </summary>
    private int input1Index;
    private int input2Index;
    private HashString leftStickHashString = new HashString("LEFT_STICK");
    private HashString rightStickHashString = new HashString("RIGHT_STICK");
    
    /// <summary>
    /// Banks requested for this match and their IDs, in matching order. Both lists are cleared at
    /// the start of StartMatch.
    /// </summary>
    List<UnityEngine.AddressableAssets.AssetReference> matchBanks = new List<UnityEngine.AddressableAssets.AssetReference>();
    List<string> banksLoading = new List<string>();

    private StaltaRioudioSystem StellarSystem => StellarManager.Instance.AudioSystem;
   

    private Quantum.DispatcherSubscription onEventOnLoadingFinishedSubscription;

    /// <summary>
    /// Starts the match during Awake, so the simulation is already being set up before Start
    /// creates the settings panels.
    /// </summary>
    public void Awake() { StartMatch(); }

    private void Update()
    {
        // The loop restart is deferred to Update because GetAnimationProgress only raises the flag
        // when an entry ends. The flag is cleared before PlayAnimation runs, so each request
        // replays once.
        if (playLoop)
        {
            playLoop = false;
            PlayAnimation(CurrentAnimation, true);
        }
    }

    /// <summary>
    /// Order matters: PrepareMatch runs first, then the loading state and audio banks are set, and
    /// only then does the offline simulation start.
    /// </summary>
    void StartMatch()
    {
        PrepareMatch();
        stellarManager.LoadingState = LoadingState.LoadingMatch;
        matchBanks.Clear();
        banksLoading.Clear();
        LoadAudioBank(BaseCharacterAudioBank, "BaseCharacter");
        LoadAudioBank(BaseStageAudioBank, "BaseStage");
        StartSimulation();
    }
    
    void StartSimulation()
    {
        CustomLog.PrintCurrentMatch();
        
        // A player with no nickname gets one from their first character's spawn order. For
        // example, SpawnOrder 0 gives teamID 1 and the suffix 2.
        for (int i = 0; i < dataSystem.LocalPlayers.Count; i++)
        {
            if (String.IsNullOrEmpty(dataSystem.LocalPlayers[i].Nickname))
            {
                var teamID = dataSystem.LocalPlayers[i].Characters[0].SpawnOrder + 1;
                dataSystem.LocalPlayers[i].SetNickname("PlayerTag" + (teamID + 1)); 
            }
        }
        RuntimeConfig configs = new RuntimeConfig();
        configs.SimulationConfig = stellarData.SimulationConfig;
        configs.IsEditor = Application.isEditor;
        configs.OnlineActive = false;
        configs.StageID = dataSystem.MatchData.StageID.Value;
        configs.MatchRules = dataSystem.MatchData.MatchRules;
        configs.DefaultSpawnPointID = "Respawn"; 
        
        // The map asset is taken from whatever MapData is in the scene. Without one, configs.Map
        // keeps its default.
        MapData map = FindAnyObjectByType<MapData>();
        if (map != null)
        {
            configs.Map = (AssetRefMap)map.Asset.Settings;
        }
        
        // Subscribed before StartOfflineSimulation so the start notification can't be missed.
        StellarSimulationSystem.SimulationStarted += SimulationStarted;
        dataSystem.PlayersAmount = dataSystem.LocalPlayers.Count;
        
        // Unity's integer Random.Range excludes the upper bound, so the seed falls in 0 to 999998.
        configs.Seed = Random.Range(0, 999999);

        simulationSystem.NextMatchCharactersAmount = 0;
        simulationSystem.StartOfflineSimulation(configs);
    }

    /// <summary>
    /// One-shot handler: it unsubscribes itself, hooks the loading-finished event and simulation
    /// end, then pushes the player data into the running simulation.
    /// </summary>
    void SimulationStarted()
    {
        StellarSimulationSystem.SimulationStarted -= SimulationStarted;
        onEventOnLoadingFinishedSubscription = QuantumEvent.Subscribe<EventOnLoadingFinished>(this, OnLoadingFinished);

        StellarSimulationSystem.SimulationEnded += SimulationClosed;
        simulationSystem.SendPlayersData();
    }

    /// <summary>
    /// Undoes the subscriptions made in SimulationStarted, so a later simulation starts from a
    /// clean set of handlers.
    /// </summary>
    void SimulationClosed()
    {
        StellarSimulationSystem.SimulationEnded -= SimulationClosed;
        QuantumEvent.Unsubscribe(onEventOnLoadingFinishedSubscription);
    }
    
    /// <summary>
    /// Switches input to the gameplay context once the simulation reports loading finished, so the
    /// simulated devices reach the characters.
    /// </summary>
    void OnLoadingFinished(EventOnLoadingFinished callback)
    {
        inputSystem.SetInputMode("match", InputContext.Gameplay, "", 0);
    }

    /// <summary>
    /// Expects LocalPlayers to hold exactly the main player beforehand, so the added deep copy
    /// lands at index 1. It is then edited in place as team 2 and player 1 before being sent, and
    /// ViewerCPU spawns the character.
    /// </summary>
    public void SpawnCPU(HashString characterId, int costume = 0)
    {
        var CPUDefaultData = CopyUtility.DeepCopy(stellarData.DefaultPlayerData);
        CPUDefaultData.PlayerIndex = 1;
        LocalPlayers.Add(CPUDefaultData);
        LocalPlayers[1].Characters[0].TeamIndex = 2;
        LocalPlayers[1].PlayerIndex = 1; 
        LocalPlayers[1].Characters[0].CharacterID = characterId; 
        LocalPlayers[1].Characters[0].Costume = costume;
        simulationSystem.SendPlayerData(CPUDefaultData);
        
        ViewerCPU.SpawnCPU(characterId);
    }
    
    /// <summary>
    /// Null or invalid addressable keys are skipped silently, so an unassigned bank doesn't stop
    /// the match from starting.
    /// </summary>
    public void LoadAudioBank(UnityEngine.AddressableAssets.AssetReference AudioBank, string bankID)
    {
        if (AudioBank == null || !AudioBank.RuntimeKeyIsValid())
            return;
        matchBanks.Add(AudioBank);
        banksLoading.Add(bankID);
        StellarSystem.LoadBank(AudioBank, bankID);
    }
    
    /// <summary>
    /// Prepares the CPU but leaves it hidden. It also moves the main character to the origin,
    /// facing direction 1, with zero velocity.
    /// </summary>
    public void LoadCPU()
    {
        ViewerCPU.LoadCharacterData();
        ViewerCPU.SetCPUData();
        ViewerCPU.ToggleCPU(false);
        var command = new CommandApplyPosition
        {
            EntityRef = stellarCharacter.EntityRef,
            Position = new FPVector2(0, 0),
            Velocity = new FPVector2(0, 0),
            Direction = 1,
            DeactivatePhysics = false
        };
        simulationSystem.SendCommand(command);
    }
    
    /// <summary>
    /// Replaces every active device with two simulated controllers that share
    /// SimulatedInputMapping. The first is bound to player 0 and the second to player 1.
    /// PlayAnimation and PlayInput assume this has run.
    /// </summary>
    public void SetUpInput()
    {
        inputSystem.DeactivateAllInputDevices();
        SimulatedDevice1 = new CharacterViewerSimulatedController(SimulatedInputMapping.Mapping);
        int deviceIndex1 = inputSystem.AddInputDevice(SimulatedDevice1, true);
        inputSystem.AddPlayerInputData(0, deviceIndex1); 
        SimulatedDevice2 = new CharacterViewerSimulatedController(SimulatedInputMapping.Mapping);
        int deviceIndex2 = inputSystem.AddInputDevice(SimulatedDevice2, true);
        inputSystem.AddPlayerInputData(1, deviceIndex2);
    }
    
    /// <summary>
    /// Requires player 0's first character to be spawned already, otherwise it logs and leaves
    /// CharacterData unchanged. Saved data with no animations is discarded, so it is regenerated
    /// from the simulation assets.
    /// </summary>
    public void LoadCharacterData()
    {
        var frame = QuantumRunner.Default.Game.Frames.Predicted;
        stellarCharacter = simulationSystem.CurrentPlayers[0].Characters[0];
        if (stellarCharacter.EntityRef == EntityRef.None) 
        {
            Debug.LogError("EntityView not Found");
            return;
        }

        CharacterData = CharacterViewerData.Characters.Find(data => data.CharacterID == selectedCharacterHashstring);
        if (CharacterData != null && CharacterData.Animations.Count == 0)
        {
            CharacterData = null;
            DeleteCharacterData(selectedCharacterHashstring);
        }
        
        var characterData = frame.SimulationConfig.GetCharacterGameEntityData(frame, selectedCharacterHashstring);

        // Fresh data is sorted once for Animations and once for OriginalSettings. Both use the
        // same rules, so entry i of each list describes the same clip.
        if (CharacterData == null)
        {
            CharacterData = CreateCharacterDataAnimations(frame, characterData);
            CharacterData.Animations = SortAnimations(CharacterData.Animations);
            CharacterData.OriginalSettings = SortAnimations(CharacterData.OriginalSettings);
            SetDataForSave(selectedCharacterHashstring);
        }

        // The starting entry is found in OriginalSettings by the initial state hash and read from
        // Animations at the same index, which depends on the two lists staying aligned.
        if (frame.TryFindAsset(characterData.StateMachineData, out StateMachineData stateMachine))
        {
            int stateHash = stateMachine.InitialState.Hash;
            startHashState = stateHash;
            int index = CharacterData.OriginalSettings.FindIndex(x => x.StateHash == stateHash);
            if (index >= 0)
                CurrentAnimation = CharacterData.Animations[index];
        }
    }
    
    /// <summary>
    /// Re-fetches the entry with the same AnimationHash from CharacterData, so CurrentAnimation
    /// points at the list's live object. If no entry matches, it becomes null.
    /// </summary>
    public void RefreshCurrentAnimation()
    {
        int hash = CurrentAnimation.AnimationHash;
        CurrentAnimation = CharacterData.Animations.Find(x => x.AnimationHash == hash);
    }

    /// <summary>
    /// The new data is added to CharacterViewerData.Characters as soon as the state machine is
    /// found, even when the animation pool is missing and the list stays empty.
    /// </summary>
    public CharacterViewerCharacterData CreateCharacterDataAnimations(Quantum.Frame frame, Quantum.GameEntityData characterData)
    {
        var data = CreateNewCharacterData();
        
        if (frame.TryFindAsset(characterData.StateMachineData, out StateMachineData stateMachine))
        {
            Dictionary<int, State> states = new Dictionary<int, State>();
            stateMachine.RetrieveStates(frame, ref states);
            
            CharacterViewerData.Characters.Add(data);
            
            if (frame.TryFindAsset(characterData.AnimationsPoolData, out AnimationsPoolData animationsPoolData))
            {
                foreach (var state in states)
                {
                    foreach (var behaviour in state.Value.Behaviours)
                    {
                        // Exact type comparison, so subclasses of PlayAnimation_Behaviour are not
                        // collected.
                        if (behaviour.GetType() == typeof(PlayAnimation_Behaviour))
                        {
                            var animations = ((PlayAnimation_Behaviour)behaviour).Animations;
                            for (int i = 0; i < animations.Length; i++)
                            {
                                var animation = animations[i];
                                if (animationsPoolData.TryGetClipFromHash(frame, animation.Animation.Hash, out AnimationClipData animationClipData))
                                {
                                    // Clips are deduplicated by name, so a clip used by several
                                    // states keeps the State of the first one visited.
                                    if (!data.Animations.Exists(x => x.Animation.Value == animation.Animation.Value))
                                    {
                                        // Clip length in seconds times the simulation update rate,
                                        // rounded up. For example, 0.51 s at 60 FPS gives 30.6 and
                                        // becomes 31 frames.
                                        int duration = (int)MathF.Ceiling(animationClipData.Duration.AsFloat * frame.SessionConfig.UpdateFPS);
                                        var newAnimation = new CharacterViewerAnimationData()
                                        {
                                            Animation = animation.Animation,
                                            State = state.Value.Name,
                                            Duration = duration,
                                            PlayAllDelay = DefaultDelayFrames,
                                            TimesPlayed = 1,
                                            FallSpeed = 1,
                                            CharacterPosition = Vector2.zero,
                                            FacingDirection = 1,
                                            CPUFacingDirection = -1,
                                            CPUPosition = new Vector2(1, 0),
                                            CPUInitialState = stateMachine.InitialState
                                        };
                                        newAnimation.Initialize();

                                        data.Animations.Add(newAnimation);
                                        // A deep copy is stored as the original, so later edits to
                                        // the Animations entry leave the defaults intact.
                                        data.OriginalSettings.Add(CopyUtility.DeepCopy(newAnimation));
                                    }
                                    
                                }
                            }
                        }
                    }
                }
            }
        }

        return data;
    }
    
    /// <summary>
    /// A placeholder entry with no inputs and an empty state name that only occupies framesAmount
    /// frames. Its hash is generated from the "Delay" name.
    /// </summary>
    public CharacterViewerAnimationData CreateDelay(int framesAmount)
    {
        var newDelay = new CharacterViewerAnimationData()
        {
            Animation = new HashString("Delay"),
            State = new HashString(""),
            InputFrames = new List<CharacterViewerInputFrames>(),
            Duration = framesAmount
        };
        newDelay.Animation.GenerateHash();
        return newDelay;
    }
    
    /// <summary>
    /// Creates an in-memory ScriptableObject with empty lists, keyed to the currently selected
    /// character.
    /// </summary>
    public CharacterViewerCharacterData CreateNewCharacterData()
    {
        var data = ScriptableObject.CreateInstance<CharacterViewerCharacterData>();
        data.Animations = new List<CharacterViewerAnimationData>();
        data.OriginalSettings = new List<CharacterViewerAnimationData>();
        data.CharacterID = selectedCharacterHashstring;
        return data;
    }
    
    public void DeleteCharacterData(HashString characterID)
    {
        string assetPath = GetCharacterFilepath(characterID);
        if(assetPath == "") return;
        
        CharacterViewerData.Characters.RemoveAll(data => data.CharacterID == characterID);
    }

    public string GetCharacterFilepath(HashString characterID)
    {
        int index = CharacterViewerData.Characters.FindIndex(x => x.CharacterID == characterID);
        if (index == -1)
            return ""; 
        
        return "";
    }
    
    public void SaveCharacterData()
    {
        if (saveIndexes.Count == 0) return;
    }

    /// <summary>
    /// Registers the character's index for saving. Unknown IDs and indices already registered are
    /// ignored.
    /// </summary>
    public void SetDataForSave(HashString codename)
    {
        int index = CharacterViewerData.Characters.FindIndex(x => x.CharacterID == codename);
        
        if (index == -1) return;

        if (saveIndexes.Contains(index)) return;
        
        saveIndexes.Add(index); 
    }

    /// <summary>
    /// The entry is looked up by AnimationHash in CharacterData.Animations, so a copy may be
    /// passed, but the hash must exist there. The character is first returned to the initial state
    /// at the entry's position; the entry's own state is only sent later from GetAnimationProgress
    /// at StateStartFrame.
    /// </summary>
    public void PlayAnimation(CharacterViewerAnimationData animationData, bool inmediateChange = true)
    {
        CurrentAnimation = CharacterData.Animations.Find(x=> x.AnimationHash == animationData.AnimationHash);
        this.inmediateChange = inmediateChange;
        ResetGrab();
        if (CurrentAnimation.SpawnCPU) ViewerCPU.ResetGrab();
        
        //Clear Inputs
        SimulatedDevice1.SimulatedInput.Reset();
        SimulatedDevice2.SimulatedInput.Reset();
        
        //Set Character State
        var chacState = new CommandChangeCharacterState()
        {
            EntityRef = stellarCharacter.EntityRef,
            StateHash = startHashState,
            InmediateChange = true
        };
        simulationSystem.SendCommand(chacState);
        
        //Set Position
        var commandPos = new CommandApplyPosition
        {
            EntityRef = stellarCharacter.EntityRef,
            Position = FPMathUtils.ToFPVector2(CurrentAnimation.CharacterPosition),
            Velocity = new FPVector2(0, 0),
            Direction = CurrentAnimation.FacingDirection,
            DeactivatePhysics = false
        };
        simulationSystem.SendCommand(commandPos);
        
        //Set CPU
        ViewerCPU.ToggleCPU(CurrentAnimation.SpawnCPU);
        if (CurrentAnimation.SpawnCPU)
            ViewerCPU.StartState(CurrentAnimation);
        
        // The instigator stands 10 units along x from the character, with the side set by
        // InstigatorOrientation. For example, orientation -1 with the character at (2, 0) places
        // it at (-8, 0).
        var dis = new Vector2(CurrentAnimation.InstigatorOrientation * 10, 0);
        var pos = CurrentAnimation.CharacterPosition + dis;
        var commandPosInstigator = new CommandApplyPosition
        {
            EntityRef = instigatorEntityRef,
            Position = FPMathUtils.ToFPVector2(pos),
            Velocity = new FPVector2(0, 0),
            Direction = 1,
            DeactivatePhysics = false
        };
        simulationSystem.SendCommand(commandPosInstigator);

        var commandCamera = new CommandUpdateCameraPosition()
        {
            EntityRef = stellarCharacter.EntityRef
        };
        simulationSystem.SendCommand(commandCamera);
        
        //Set Damage
        SetStartDamage();
        
        //Set Fall Speed
        SetStartFallSpeed();
        
        //Send Instigator

        if (CurrentAnimation.Attack.Hash != 0)
        {
            AnimationAttack();
        }
        
        startedState = false;
        inDelayTime = false;
        RunningAnimation = true;
        currentAnimationProgress = 0;
        
        // New lists rather than clearing the old ones, and the input cursors return to the first
        // entries, so replaying starts with nothing held.
        lastInputs1 = new List<CharacterViewerSimulatedInput>();
        lastInputs2 = new List<CharacterViewerSimulatedInput>();
        input1Index = 0;
        input2Index = 0;
        // Must come after the resets above. It also reads CurrentPlayers[1], so a second player
        // has to exist.
        AnimationExtraSettingsRestart();
    }
    
    /// <summary>
    /// Sends the entry's own state and uses the immediate-change choice stored by the last
    /// PlayAnimation call.
    /// </summary>
    public void PlayState()
    {
        var command = new CommandChangeCharacterState()
        {
            EntityRef = stellarCharacter.EntityRef,
            StateHash = CurrentAnimation.StateHash,
            InmediateChange = inmediateChange
        };
        simulationSystem.SendCommand(command);
    }

    /// <summary>
    /// Arms looping only for TimesPlayed above 1. The counter is then counted down in
    /// GetAnimationProgress each time an entry ends.
    /// </summary>
    public void SetLoops()
    {
        if (CurrentAnimation.TimesPlayed > 1)
        {
            loopCounter = CurrentAnimation.TimesPlayed;
            hasLoops = true;
        }
    }
    
    /// <summary>
    /// Swaps in an entry, typically one from CreateDelay, and restarts the counter without sending
    /// any simulation commands or resetting the input cursors.
    /// </summary>
    public void DelayAnimation(CharacterViewerAnimationData animationData)
    {
        CurrentAnimation = animationData;
        RunningAnimation = true;
        currentAnimationProgress = 0;
    }

    /// <summary>
    /// Returns the character to its initial state at the origin, recentres the camera, stops
    /// progress and clears both devices' inputs.
    /// </summary>
    public void StopStateAnimation()
    {
        var chacState = new CommandChangeCharacterState()
        {
            EntityRef = stellarCharacter.EntityRef,
            StateHash = startHashState,
            InmediateChange = true
        };
        simulationSystem.SendCommand(chacState);
        
        var command = new CommandApplyPosition
        {
            EntityRef = stellarCharacter.EntityRef,
            Position = new FPVector2(0, 0),
            Velocity = new FPVector2(0, 0),
            Direction = 1,
            DeactivatePhysics = false
        };
        simulationSystem.SendCommand(command);

        var commandCamera = new CommandUpdateCameraPosition()
        {
            EntityRef = stellarCharacter.EntityRef
        };
        simulationSystem.SendCommand(commandCamera);

        RunningAnimation = false;   
        SimulatedDevice1.SimulatedInput.Reset();
        SimulatedDevice2.SimulatedInput.Reset();
        currentAnimationProgress = 0;
    }

    /// <summary>
    /// Replaces local player 0 with a fresh copy of the default player data as team 1. The spawn
    /// command is then built from dataSystem's player 0 and its first character.
    /// </summary>
    public virtual void SpawnCharacter(HashString characterID, int costume = 0)
    {
        selectedCharacterHashstring = characterID;
        LocalPlayers[0] = CopyUtility.DeepCopy(stellarData.DefaultPlayerData);
        LocalPlayers[0].Characters[0].CharacterID = characterID;
        LocalPlayers[0].Characters[0].Costume = costume;
        LocalPlayers[0].Characters[0].TeamIndex = 1;
        LocalPlayers[0].PlayerIndex = 0;
        simulationSystem.SendPlayerData(LocalPlayers[0]);

        StellarPlayer player1 = dataSystem.LocalPlayers[0];
        
        var command = new CommandSpawnPlayerCharacter()
        {
            PlayerRef = (PlayerRef)player1.PlayerIndex,
            CharacterSpawnData = player1.Characters[0]
        };
        simulationSystem.SendCommand(command);
    }
    
    /// <summary>
    /// Spawns the instigator from its data asset's GUID. Its EntityRef is only known after
    /// SaveInstigatorReference finds it.
    /// </summary>
    public void SpawnInstigator()
    {
        var command = new CommandSpawnGameEntity()
        {
            GameEntityDataRef = new AssetRefGameEntityData()
            {
                Id = InstigatorGameEntityDataRef.AssetObject.Guid
            }
        };
    
        simulationSystem.SendCommand(command);
    }
    
    /// <summary>
    /// Despawns the instigator, the main character when one exists, and the CPU, then empties
    /// CurrentPlayers, so LoadCharacterData needs a new spawn before it can succeed.
    /// </summary>
    public void DespawnEntity()
    {
        var despawn = new CommandDespawnEntity()
        {
            EntityRef = instigatorEntityRef
        };
        simulationSystem.SendCommand(despawn);
        
        if (stellarCharacter.EntityRef != EntityRef.None)
        {
            var command = new CommandDespawnEntity()
            {
                EntityRef = stellarCharacter.EntityRef
            };
            simulationSystem.SendCommand(command);
        }

        
        ViewerCPU.DespawnCPU();
        simulationSystem.CurrentPlayers.Clear();
    }
    
    /// <summary>
    /// Walks GameEntity components in the predicted frame and keeps the first whose ID equals the
    /// instigator's entity name hash. If none matches, the previous reference is kept.
    /// </summary>
    public unsafe void SaveInstigatorReference()
    {
        var filter = QuantumRunner.Default.Game.Frames.Predicted.Filter<GameEntity>();
        while (filter.NextUnsafe(out var entity, out var component))
        {
            if(component->ID == InstigatorGameEntityDataRef.Settings.EntityName.Hash)
            {
                instigatorEntityRef = entity;
                break;
            }
        }
    }

    /// <summary>
    /// PausedAnimation makes start and stop idempotent, so repeated calls send no duplicate
    /// commands, and advancing only works while paused.
    /// </summary>
    public void StartFramebyFrame()
    {
        if(PausedAnimation) return;
        PausedAnimation = true;
        var command = new CommandStartFrameByFrame();
        simulationSystem.SendCommand(command);
    }
    
    public void StopFramebyFrame()
    {
        if(!PausedAnimation) return;
        PausedAnimation = false;
        var command = new CommandStopFrameByFrame();
        simulationSystem.SendCommand(command);
    }

    public void AdvanceFramebyFrame()
    {
        if(!PausedAnimation) return;
        var command = new CommandAdvanceFrameByFrame();
        simulationSystem.SendCommand(command);
    }
    
    /// <summary>
    /// Must be called repeatedly while an entry runs. Each call plays due inputs and extra
    /// settings, sends the state change once the counter reaches StateStartFrame, and handles the
    /// end. The return value is the truncated counter.
    /// </summary>
    public unsafe int GetAnimationProgress()
    {
        if(RunningAnimation)
        {
            var frame = QuantumRunner.Default.Game.Frames.Verified;

            // Frame numbers only grow, so the counter is updated once per newly verified frame
            // however often this is called.
            if (frameProgress < frame.Number)
            {
                currentAnimationProgress = (float)frame.UpdateFrameCounter(FPMathUtils.ToFP(currentAnimationProgress));
                frameProgress = frame.Number;
            }

            int currentFrame = (int)currentAnimationProgress;
        
            PlayInput(currentFrame);
            
            OnExtraSettingsCall(currentFrame);

            if (!startedState && currentFrame >= CurrentAnimation.StateStartFrame)
            {
                startedState = true;
                // An entry whose state is the initial state needs no change, because PlayAnimation
                // already set it.
                if (CurrentAnimation.StateHash != startHashState)
                    PlayState();
            }

            if(CurrentAnimation.SpawnCPU)ViewerCPU.InputAction(CurrentAnimation, currentFrame);

            float duration = GetAnimationDuration();
            // Without RunDelayFrames there is a one-frame gap. For example, TotalDuration 40 with
            // PlayAllDelay 60 ends at frame 100 when RunDelayFrames is set, and at frame 41
            // otherwise.
            var delay = RunDelayFrames ? CurrentAnimation.PlayAllDelay : 1f;
            
            if (currentFrame >= duration && !inDelayTime)
            {
                inDelayTime = true;
                // A character still grabbing or grabbed when the duration ends is forced back to
                // the initial state before the grab is reset, and the CPU is returned to its
                // initial state and hidden.
                if(frame.TryGetGrab(stellarCharacter.EntityRef, out var grab) && grab->GrabState != GrabState.None)
                {
                    var chacState = new CommandChangeCharacterState()
                    {
                        EntityRef = stellarCharacter.EntityRef,
                        StateHash = startHashState,
                        InmediateChange = true
                    };
                    simulationSystem.SendCommand(chacState);
                }
                
                ResetGrab();
                if (CurrentAnimation.SpawnCPU)
                {
                    ViewerCPU.PlayInitialState();
                    ViewerCPU.ResetGrab();
                    ViewerCPU.ToggleCPU(false);
                }
            }
            
            if (currentFrame >= duration + delay)
            {
                RunningAnimation = false;
                SimulatedDevice1.SimulatedInput.Reset();
                SimulatedDevice2.SimulatedInput.Reset();
                // The counter is clamped to the duration so the returned progress stops at the
                // entry's length.
                currentAnimationProgress = duration;
                // With TimesPlayed 3 the counter goes 3, 2, 1 across three completions. The first
                // two request a replay, and the third raises AnimationFinished.
                if (hasLoops && loopCounter > 1)
                {
                    playLoop = true;
                    loopCounter--;
                    if (loopCounter == 0)
                        hasLoops = false;
                }
                else
                {
                    AnimationFinished.Invoke();
                }
            }
        }

        return (int)currentAnimationProgress; 
    }
    
    /// <summary>
    /// TotalDuration comes from the entry itself, so it may differ from the clip-based Duration set
    /// at creation.
    /// </summary>
    public int GetAnimationDuration()
    {
        return CurrentAnimation.TotalDuration;
    }
    
    /// <summary>
    /// Writes the entry's damage straight into the verified frame's CombatDamage component through
    /// a pointer, not through a command. Nothing happens if the character has no such component.
    /// </summary>
    public unsafe void SetStartDamage()
    {
        var frame = QuantumRunner.Default.Game.Frames.Verified;
        if (frame.TryGetCombatDamage(stellarCharacter.EntityRef, out var combatDamage))
        {
            combatDamage->Damage = FPMathUtils.ToFP(CurrentAnimation.Damage);
        }
    }
    
    /// <summary>
    /// Same direct write as SetStartDamage, but for the physics body's runtime fall speed. A
    /// character without a physics body is left alone.
    /// </summary>
    public unsafe void SetStartFallSpeed()
    {
        var frame = QuantumRunner.Default.Game.Frames.Verified;
        if (frame.TryGetPhysicsBody(stellarCharacter.EntityRef, out var physicBody))
        {
            physicBody->RuntimePhysics.FallSpeed = FPMathUtils.ToFP(CurrentAnimation.FallSpeed);
        }
    }
    
    public void ResetGrab()
    {
        var resetGrab = new CommandResetEntityStatus()
        {
            EntityRef = stellarCharacter.EntityRef,
        };
        simulationSystem.SendCommand(resetGrab);
    }

    public void AnimationAttack()
    {
        var attackComand = new CommandAttackEntity()
        {
            AttackHash = CurrentAnimation.Attack.Hash,
            TargetRef = stellarCharacter.EntityRef,
            InstigatorRef = instigatorEntityRef
        };
        simulationSystem.SendCommand(attackComand);
    }
    
    /// <summary>
    /// Returns the attack ID at the given position in the instigator's pool without a bounds check.
    /// When the pool asset can't be found it logs and returns an empty HashString.
    /// </summary>
    public HashString GetAttackDirectionHash(int index)
    {
        var frame = QuantumRunner.Default.Game.Frames.Predicted;
        if (frame.TryFindAsset(InstigatorAttackDatasPoolRef, out AttackDatasPool attackDatasPool))
        { 
            return attackDatasPool.AttackDatas[index].ID;
        }
        Debug.LogError("AttackDatasPool not Found");
        return new HashString("");
    }
    
    /// <summary>
    /// Reverse of GetAttackDirectionHash: a linear search by hash that returns -1 both for no match
    /// and for a missing pool.
    /// </summary>
    public int GetAttackDirectionIndex(HashString attackHash)
    {
        var frame = QuantumRunner.Default.Game.Frames.Predicted;
        if (frame.TryFindAsset(InstigatorAttackDatasPoolRef, out AttackDatasPool attackDatasPool))
        {
            for (int i = 0; i < attackDatasPool.AttackDatas.Length; i++)
            {
                if (attackDatasPool.AttackDatas[i].ID.Hash == attackHash.Hash)
                    return i;
            }

            return -1;
        }
        Debug.LogError("AttackDatasPool not Found");
        return -1;
    }
    
    /// <summary>
    /// Both lookups use the first mapping entry that matches. An unmapped key gives flag 0, and an
    /// unmapped flag gives ControllerKey.None.
    /// </summary>
    public InputFlag GetInputFlag(ControllerKey key)
    {
        int index = SimulatedInputMapping.Mapping.GameplayInputs.FindIndex(x => x.ControllerKey == key);

        if (index >= 0)
            return SimulatedInputMapping.Mapping.GameplayInputs[index].GameplayKey;
                        
        return 0;
    }

    public ControllerKey GetInputKey(InputFlag input)
    {
        int index = SimulatedInputMapping.Mapping.GameplayInputs.FindIndex(x => x.GameplayKey == input);
        
        if (index >= 0)
            return SimulatedInputMapping.Mapping.GameplayInputs[index].ControllerKey;
                        
        return ControllerKey.None;
    }

    /// <summary>
    /// Plays at most one due entry per call, and the main device has priority: while the main list
    /// has a due entry, a due CPU entry waits for a later call. Entries must be ordered by Frame,
    /// because each cursor only moves forward.
    /// </summary>
    public void PlayInput(int frame)
    {
        var inputList1 = CurrentAnimation.InputFrames;
        var inputList2 = CurrentAnimation.CPUInputFrames;
        
        if (inputList1.Count > input1Index && inputList1[input1Index].Frame <= frame)
        {

            List<CharacterViewerSimulatedInput> currentInputs1 = new List<CharacterViewerSimulatedInput>();
            List<CharacterViewerSimulatedInput> currentInputs2 = new List<CharacterViewerSimulatedInput>();

            // Sticks are zeroed at every entry and are only restored by an input whose flag is 0,
            // which carries both stick directions.
            SimulatedDevice1.SimulatedInput.SetRightStick(Vector2.zero);
            SimulatedDevice1.SimulatedInput.SetLeftStick(Vector2.zero);
            
            // Inputs held last time and still listed are kept without being sent again, and the
            // others go out with the (true, false, false) flags. For example, going from {A} to
            // {A, B} sends B only, and then going to {B} sends A with the release pattern.
            foreach (var input in lastInputs1)
            {
                if (inputList1[input1Index].Inputs.Exists(x => x.Input == input.Input))
                {
                    currentInputs1.Add(input);
                }
                else
                {
                    SimulatedDevice1.SimulatedInput.SetButton(GetInputKey(input.Input), true, false, false);
                    SimulatedDevice1.change = true;
                }
            }
            
            // Newly listed inputs are sent with the (true, true) press flags, and the device is
            // marked changed so it reports the new state.
            foreach (var input in inputList1[input1Index].Inputs)
            {
                if (!currentInputs1.Exists(x => x.Input == input.Input))
                {
                    currentInputs1.Add(input);
                    SimulatedDevice1.SimulatedInput.SetButton(GetInputKey(input.Input), false, true, true);
                    SimulatedDevice1.change = true;
                }

                if (input.Input == 0)
                {
                    SimulatedDevice1.SimulatedInput.SetRightStick(input.RightDirectionalInput);
                    SimulatedDevice1.SimulatedInput.SetLeftStick(input.LeftDirectionalInput);
                }
            }

            lastInputs1 = currentInputs1;
            input1Index++;
        }
        else if (CurrentAnimation.SpawnCPU && inputList2.Count > input2Index && inputList2[input2Index].Frame <= frame)
        {
            
            List<CharacterViewerSimulatedInput> currentInputs1 = new List<CharacterViewerSimulatedInput>();
            List<CharacterViewerSimulatedInput> currentInputs2 = new List<CharacterViewerSimulatedInput>();

            SimulatedDevice2.SimulatedInput.SetRightStick(Vector2.zero);
            SimulatedDevice2.SimulatedInput.SetLeftStick(Vector2.zero);
            
            foreach (var input in lastInputs2)
            {
                if (inputList2[input2Index].Inputs.Exists(x => x.Input == input.Input))
                {
                    currentInputs2.Add(input);
                }
                else
                {
                    SimulatedDevice2.SimulatedInput.SetButton(GetInputKey(input.Input), true, false, false);
                    SimulatedDevice2.change = true;
                }
            }
            
            foreach (var input in inputList2[input2Index].Inputs)
            {
                if (!currentInputs2.Exists(x => x.Input == input.Input))
                {
                    currentInputs2.Add(input);
                    SimulatedDevice2.SimulatedInput.SetButton(GetInputKey(input.Input), false, true, true);
                    SimulatedDevice2.change = true;
                }

                if (input.Input == 0)
                {
                    SimulatedDevice2.SimulatedInput.SetRightStick(input.RightDirectionalInput);
                    SimulatedDevice2.SimulatedInput.SetLeftStick(input.LeftDirectionalInput);
                }
            }

            lastInputs2 = currentInputs2;
            input2Index++;
        }
    }
    
    /// <summary>
    /// Works on a deep copy sorted by name. Each keyword then takes, case-insensitively, the
    /// remaining names that start with it, in keyword order, and unmatched names follow
    /// alphabetically. For example, keywords idle and jump turn Jump1, Idle, Attack, IdleB into
    /// Idle, IdleB, Jump1, Attack.
    /// </summary>
    public List<CharacterViewerAnimationData> SortAnimations(List<CharacterViewerAnimationData> animationList)
    {
        List<CharacterViewerAnimationData> list = CopyUtility.DeepCopy(animationList);
        list.Sort((a, b) => a.AnimationValue.CompareTo(b.AnimationValue));

        List<CharacterViewerAnimationData> sortedAnimations = new List<CharacterViewerAnimationData>();
        for (int i = 0; i < CharacterViewerData.SortingRuleKeywords.Count; i++)
        {
            var item = CharacterViewerData.SortingRuleKeywords[i].ToLower();
            List<CharacterViewerAnimationData> matches = new List<CharacterViewerAnimationData>();
            List<CharacterViewerAnimationData> others = new List<CharacterViewerAnimationData>();
            
            for (int l = 0; l < list.Count; l++)
            {
                var x = list[l];
                var str = x.AnimationValue.ToLower();
                if (str.Length >= item.Length && str.StartsWith(item,
                        StringComparison.Ordinal))
                {
                    matches.Add(x);
                }
                else
                {
                    others.Add(x);
                }
            }

            list = others;
            sortedAnimations.AddRange(matches);
        }
        
        sortedAnimations.AddRange(list);
        return sortedAnimations;
    }

    private void OnDestroy()
    {
        SaveCharacterData();
    }
    
    private void OnApplicationQuit()
    {
        SaveCharacterData();
    }
    
    /// <summary>
    /// Fires at most one general and one CPU setting per call. Each list must be ordered by
    /// StartFrame, because a setting only fires once its cursor reaches it.
    /// </summary>
    private void OnExtraSettingsCall(int frame)
    {
        if (CurrentAnimation.GeneralExtraSettings != null && CurrentAnimation.GeneralExtraSettings.Count > 0)
        {
            var settings = CurrentAnimation.GeneralExtraSettings;
            if (settings.Count > settingIndex && settings[settingIndex].StartFrame <= frame)
            {
                ExtraSettingsCall(settings[settingIndex], false);
                settingIndex++;
            }
        }
        
        if (CurrentAnimation.CPUExtraSettings != null && CurrentAnimation.CPUExtraSettings.Count > 0)
        {
            var settings = CurrentAnimation.CPUExtraSettings;
            if (settings.Count > CPUSettingIndex && settings[CPUSettingIndex].StartFrame <= frame)
            {
                ExtraSettingsCall(settings[CPUSettingIndex], true);
                CPUSettingIndex++;
            }
        }
    }


    /// <summary>
    /// Rewinds both extra-setting cursors and refreshes the cached targets. It needs CurrentPlayers
    /// to hold at least two players.
    /// </summary>
    private void AnimationExtraSettingsRestart()
    {
        settingIndex = 0;
        CPUSettingIndex = 0;
        mainCharacter = simulationSystem.CurrentPlayers[0].Characters[0];
        CPUCharacter = simulationSystem.CurrentPlayers[1].Characters[0];
    }

    
    /// <summary>
    /// Refreshes the panel's data only when it is being shown.
    /// </summary>
    private void ToggleActiveGeneralExtraSetting(bool active)
    {
        GeneralExtraSettings.Active = active;
        if (active)
            GeneralExtraSettings.RefreshData();
    }
    
    private void ToggleActiveCPUExtraSetting(bool active)
    {
        CPUExtraSettings.Active = active;
        if (active)
            CPUExtraSettings.RefreshData();
    }
    
    private void ResetExtraSetting(CharacterViewerAnimationEditor editor, bool isCPU)
    {
        if (isCPU)
            CPUExtraSettings.ResetChangesCall(editor);
        else GeneralExtraSettings.ResetChangesCall(editor);
    }

    
    public void ToggleActiveGeneralExtraSettingsCall(bool active)
    {
        ToggleActiveGeneralExtraSetting(active);
    }
    
    public void ToggleActiveCPUExtraSettingsCall(bool active)
    {
        ToggleActiveCPUExtraSetting(active);
    }
    
    public void ResetExtraSettingsCall(CharacterViewerAnimationEditor editor, bool isCPU)
    {
        ResetExtraSetting(editor, isCPU);
    }
}
