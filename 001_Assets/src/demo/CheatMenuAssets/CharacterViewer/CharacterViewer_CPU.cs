/*
 * Drives the second local player as a scripted opponent in the character viewer. SpawnCPU sends a
 * spawn command, SetCPUData picks the spawned character out of the simulation's players, and
 * LoadCharacterData fetches or builds the animation list and remembers the initial state.
 * StartState stages an animation by positioning, damaging and putting the character in its start
 * state. After that, InputAction is called with a rising frame number to replay the scheduled CPU
 * actions. Most calls send simulation commands aimed at stellarCharacter's entity, so SetCPUData
 * must run first, while damage and enable or disable are written straight into the verified frame.
 */
using System;
using UnityEngine;
using Photon.Deterministic;
using Quantum;

public class CharacterViewerCPU: StellarMonoBehaviour
{
    public CharacterViewer CharacterViewer;
    [NonSerialized] public CharacterViewerCharacterData CharacterData;
    [NonSerialized] public int ActionIndex;

    /// <summary>
    /// Character ID remembered from SpawnCPU and used by LoadCharacterData to look up both the
    /// entity data and the stored viewer data.
    /// </summary>
    private HashString selectedCPUHashstring;
    private StellarCharacterData stellarCharacter;
    /// <summary>
    /// Replay bookkeeping for the current action: the frame of the last replay, the replays so far,
    /// and the action's length in frames.
    /// </summary>
    private int lastLoopFrame;
    private int loop;
    private int actionDuration;
    private CharacterViewerAnimationData actionData;
    private CharacterViewerAnimationData initialStateData;
    private bool activeCPU = true;

    /// <summary>
    /// Points the first character slot of local player 1 at the given ID and asks the simulation to
    /// spawn it; the entity is not known here, so SetCPUData has to run afterwards.
    /// </summary>
    public void SpawnCPU(HashString characterId)
    {
        selectedCPUHashstring = characterId;
        var cpu = dataSystem.LocalPlayers[1];
        // Reset so that ToggleCPU treats the freshly spawned character as enabled.
        activeCPU = true;
        cpu.Characters[0].CharacterID = characterId;
        var CPUspawnCommand = new Quantum.CommandSpawnPlayerCharacter
        {
            PlayerRef = (PlayerRef)cpu.PlayerIndex,
            CharacterSpawnData = cpu.Characters[0]
        };
        simulationSystem.SendCommand(CPUspawnCommand);
    }

    public void SetCPUData()
    {
        foreach (PlayerSimulationData playerData in simulationSystem.CurrentPlayers)
        {
            foreach (StellarCharacterData characterData in playerData.Characters)
            {
                // Takes any character not owned by the viewer's own player index; when several
                // match, the last one in iteration order wins.
                if (characterData.PlayerRef != (PlayerRef)CharacterViewer.CharacterIndex)
                {
                    stellarCharacter = characterData;
                }
            }
        }
    }

    public unsafe void LoadCharacterData()
    {
        Quantum.Frame frame = QuantumRunner.Default.Game.Frames.Predicted;
        GameEntityData gameEntityData = frame.SimulationConfig.GetCharacterGameEntityData(frame, selectedCPUHashstring);

        if (gameEntityData == null)
        {
            Debug.LogError("GameEntityData not Found");
            return;
        }

        // Check characterData file
        CharacterData = CharacterViewer.CharacterViewerData.Characters.Find(data => data.CharacterID == selectedCPUHashstring);
        // Stored data with no animations is treated as unusable: it is dropped and deleted so that
        // the block below rebuilds it from the entity data.
        if (CharacterData != null && CharacterData.Animations.Count == 0)
        {
            CharacterData = null;
            CharacterViewer.DeleteCharacterData(selectedCPUHashstring);
        }
        if (CharacterData == null)
        {
            // Rebuilt data is generated from the entity and has both lists sorted ascending by
            // AnimationValue; data found in storage keeps its stored order.
            CharacterData = CharacterViewer.CreateCharacterDataAnimations(frame, gameEntityData);
            CharacterData.Animations.Sort((a, b) => a.AnimationValue.CompareTo(b.AnimationValue));
            CharacterData.OriginalSettings.Sort((a, b) => a.AnimationValue.CompareTo(b.AnimationValue));
        }

        StateMachineData stateMachineData;

        // initialStateData is only updated when the state machine asset resolves; otherwise it
        // keeps any value from an earlier load.
        if (frame.TryFindAsset(gameEntityData.StateMachineData, out stateMachineData))
        {
            initialStateData = CharacterData.Animations.Find(x => x.State.Hash == stateMachineData.InitialState.Hash);
        }
    }

    /// <summary>
    /// The character is placed and damaged before its start state is sent, and then the action
    /// schedule restarts from its first entry.
    /// </summary>
    public void StartState(CharacterViewerAnimationData animationData)
    {
        SetPosition(animationData);
        SetStartDamage(animationData.CPUInitialDamage);
        PlayStartCPUState(animationData);
        ActionIndex = 0;
        SetActionState(animationData, 0);
    }

    /// <summary>
    /// Does nothing past the end of the action list; otherwise it finds the action's full animation
    /// entry by matching state hashes, so that its Duration sets the replay interval.
    /// </summary>
    public void SetActionState(CharacterViewerAnimationData animationData, int actionIndex)
    {
        if (actionIndex >= animationData.CPUActions.Count)
        {
            return;
        }
        loop = 0;
        actionData = CharacterData.Animations.Find(x => x.State.Hash == animationData.CPUActions[actionIndex].State.Hash);
        actionDuration = actionData.Duration;
        // Starting one duration before frame 0 lets InputAction's test pass at the action's first
        // eligible frame. For example, Duration 10 gives -10, and at frame 5 the test -10 + 10 <=
        // 5 plays the state at once.
        lastLoopFrame = -actionDuration;
    }

    public void PlayInitialState()
    {
        PlayStartCPUState(initialStateData);
    }
    public void PlayStartCPUState(CharacterViewerAnimationData animationData, bool inmediateChange = true)
    {
        var initialStateCommand = new Quantum.CommandChangeCharacterState
        {
            EntityRef = stellarCharacter.EntityRef,
            StateHash = animationData.CPUInitialState.Hash,
            InmediateChange = inmediateChange
        };
        simulationSystem.SendCommand(initialStateCommand);
    }

    public void PlayState(CharacterViewerAnimationData animationData, bool inmediateChange = true)
    {
        var initialStateCommand = new Quantum.CommandChangeCharacterState
        {
            EntityRef = stellarCharacter.EntityRef,
            StateHash = animationData.State.Hash,
            InmediateChange = inmediateChange
        };
        simulationSystem.SendCommand(initialStateCommand);
    }

    public void SetPosition(CharacterViewerAnimationData animationData)
    {
        var initialPositionCommand = new Quantum.CommandApplyPosition
        {
            EntityRef = stellarCharacter.EntityRef,
            Position = animationData.CPUPosition.ToFPVector2(),
            Velocity = new FPVector2(),
            Direction = animationData.CPUFacingDirection,
            DeactivatePhysics = false
        };
        simulationSystem.SendCommand(initialPositionCommand);
    }

    /// <summary>
    /// Writes the damage directly into the verified frame's CombatDamage component instead of
    /// sending a command; nothing happens if the entity has no such component.
    /// </summary>
    public unsafe void SetStartDamage(float damage)
    {
        CombatDamage* combatDamage;
        var f = QuantumRunner.Default.Game.Frames.Verified;
        if (EntityUtils.TryGetCombatDamage(f, stellarCharacter.EntityRef, out combatDamage))
        {
            combatDamage->Damage = damage.ToFP();
        }
    }

    /// <summary>
    /// Waits until the current action's StartFrame and moves at most one action forward per call
    /// once the next StartFrame is reached. It then replays the state every actionDuration frames
    /// while loop does not exceed Loops, giving Loops + 1 plays. For example, StartFrame 5,
    /// Duration 10 and Loops 1 play at frames 5 and 15; at frame 25 loop is 2 and it stops.
    /// </summary>
    public void InputAction(CharacterViewerAnimationData animationData, int frame)
    {
        if (ActionIndex >= animationData.CPUActions.Count)
        {
            return;
        }
        if (frame < animationData.CPUActions[ActionIndex].StartFrame)
        {
            return;
        }
        if (ActionIndex + 1 < animationData.CPUActions.Count &&
            frame >= animationData.CPUActions[ActionIndex + 1].StartFrame)
        {
            ActionIndex++;
            SetActionState(animationData, ActionIndex);
        }
        if (loop > animationData.CPUActions[ActionIndex].Loops)
        {
            return;
        }

        if (lastLoopFrame + actionDuration <= frame)
        {
            lastLoopFrame = frame;
            PlayState(actionData);
            loop++;
        }
    }

    public unsafe void ToggleCPU(bool active)
    {
        // Returns early when the requested state already holds; the flag changes even if the
        // entity lookup below fails.
        if (activeCPU == active)
        {
            return;
        }
        activeCPU = active;
        var f = QuantumRunner.Default.Game.Frames.Verified;
        GameEntity* entity;
        if (EntityUtils.TryGetGameEntity(f, stellarCharacter.EntityRef, out entity))
        {
            if (activeCPU)
            {
                entity->Enable(f);
            } else
            {
                entity->Disable(f);
            }
        }
    }

    public void DespawnCPU()
    {
        // Skipped when no entity has been recorded.
        if (stellarCharacter.EntityRef != EntityRef.None)
        {
            var despawnCommand = new Quantum.CommandDespawnEntity
            {
                EntityRef = stellarCharacter.EntityRef
            };
            simulationSystem.SendCommand(despawnCommand);
        }
    }

    public void ResetGrab()
    {
        var command = new Quantum.CommandResetEntityStatus
        {
            EntityRef = stellarCharacter.EntityRef
        };
        simulationSystem.SendCommand(command);
    }

    /// <summary>
    /// Returns the initial state found by LoadCharacterData, which must first have run with a
    /// resolvable state machine.
    /// </summary>
    public HashString GetInitialStateHashstring()
    {
        return initialStateData.State;
    }
}
