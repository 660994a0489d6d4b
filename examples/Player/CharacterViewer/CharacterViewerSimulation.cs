// The part of the character viewer's game that the game's simulation systems play (the first commit holds none of
// them): a host system (QuantumGame.HostSystems) that answers the viewer's commands as those systems do, in the
// viewer's games only (a CharacterViewer in the scene). It spawns the character of each CommandSpawnPlayerCharacter
// (the runner's view, the state machine and animations of the character's GameEntityData, an input buffer) and the
// entity of a CommandSpawnGameEntity (the instigator), despawns, answers each character view that is up
// (CommandNotifyCharacterLoaded) and the client's end of loading (CommandFinishCharacterLoading); a state change puts
// the character in the state and plays the animation of the state's PlayAnimation behaviour, whose time runs by the
// game's speed; a position command places the character; frame by frame pauses the game time, lets one tick run a
// step and resumes. Each tick it reads each
// character's player input into the character's InputBuffer. It prints "[viewer simulation] …" for what it spawns and
// plays.
using System.Collections.Generic;
using Photon.Deterministic;
using Quantum;
using UnityEngine;

namespace Player.CharacterViewerTool
{
    public class CharacterViewerSimulation : SystemBase
    {
        private readonly List<EntityRef> characters = new List<EntityRef>();
        private EntityRef gameTime;
        private bool stepping;
        private bool loadingFinished;

        public override void OnInit(Frame f)
        {
            if (!Enabled)
            {
                return;
            }
            gameTime = f.Create();
            f.Add(gameTime, new GameTimeManager { GameSpeed = FP._1 });
        }

        public override void Update(Frame f)
        {
            if (stepping)
            {
                stepping = false;
                SetPaused(f, true);
            }
            for (int player = 0; player < f.PlayerCount; player++)
            {
                Execute(f, f.GetPlayerCommand(player));
            }
            characters.RemoveAll(entity => !f.Exists(entity));
            FP step = f.UpdateFrameCounter(FP._0) * f.DeltaTime;
            foreach (EntityRef entity in characters)
            {
                Quantum.Input input = QuantumInput.Of(f, f.Get<StellarCharacter>(entity).PlayerRef);
                InputBuffer buffer = f.Get<InputBuffer>(entity);
                buffer.PreviousInput = buffer.CurrentInput;
                buffer.PreviousLeftStickX = buffer.CurrentLeftStickX;
                buffer.PreviousLeftStickY = buffer.CurrentLeftStickY;
                buffer.CurrentInput = input.InputFlag;
                buffer.CurrentLeftStickX = input.LeftStickX;
                buffer.CurrentLeftStickY = input.LeftStickY;
                f.Set(entity, buffer);
                CustomAnimator animator = f.Get<CustomAnimator>(entity);
                animator.HighestWeightClipTime += step;
                f.Set(entity, animator);
            }
        }

        private void Execute(Frame f, DeterministicCommand command)
        {
            switch (command)
            {
                case CommandSpawnPlayerCharacter spawn:
                    Spawn(f, spawn.PlayerRef, spawn.CharacterSpawnData);
                    break;
                case CommandSpawnGameEntity spawn:
                    GameEntityData data = f.FindAsset<GameEntityData>(spawn.GameEntityDataRef.Id);
                    EntityRef entity = f.Create();
                    f.Add(entity, new GameEntity { Entity = entity, ID = data.EntityName.Hash, GameEntityData = spawn.GameEntityDataRef, Visible = true, FacingDirection = 1, Scale = FP._1 });
                    break;
                case CommandDespawnEntity despawn:
                    if (f.Exists(despawn.EntityRef))
                    {
                        f.Destroy(despawn.EntityRef);
                    }
                    break;
                case CommandNotifyCharacterLoaded loaded:
                    f.Events.OnCharacterLoaded(loaded.CharacterEntity);
                    break;
                case CommandFinishCharacterLoading _:
                    if (!loadingFinished)
                    {
                        loadingFinished = true;
                        f.Events.OnLoadingFinished();
                    }
                    break;
                case CommandChangeCharacterState change:
                    ChangeState(f, change.EntityRef, change.StateHash);
                    break;
                case CommandApplyPosition place:
                    Place(f, place);
                    break;
                case CommandStartFrameByFrame _:
                    SetPaused(f, true);
                    break;
                case CommandAdvanceFrameByFrame _:
                    SetPaused(f, false);
                    stepping = true;
                    break;
                case CommandStopFrameByFrame _:
                    SetPaused(f, false);
                    break;
            }
        }

        private void Spawn(Frame f, PlayerRef player, CharacterSpawnData character)
        {
            GameEntityData data = f.SimulationConfig.GetCharacterGameEntityData(f, character.CharacterID);
            if (data == null || !f.TryFindAsset(data.StateMachineData, out StateMachineData stateMachine))
            {
                Debug.LogError("[viewer simulation] no GameEntityData with a state machine for " + character.CharacterID.Value);
                return;
            }
            EntityRef entity = f.Create();
            string playerID = "Player" + (int)player;
            f.Add(entity, new Transform2D());
            f.Add(entity, new View { Current = new AssetRefEntityView { Id = Player.Match.RunnerView.Asset } });
            f.Add(entity, new GameEntity { Entity = entity, ID = character.CharacterID.Hash, GameEntityData = new AssetRefGameEntityData { Id = data.Guid }, Visible = true, FacingDirection = 1, Scale = FP._1, CostumeIndex = character.Costume });
            f.Add(entity, new StellarCharacter { Entity = entity, Active = true, CharacterID = character.CharacterID.Hash, PlayerRef = player, PlayerID = playerID, Nickname = playerID, SpawnOrder = (int)player });
            f.Add(entity, new StateMachine { Active = true, Entity = entity, StateMachineData = data.StateMachineData });
            f.Add(entity, new CustomAnimator { Active = true, Entity = entity, AnimationsPool = data.AnimationsPoolData });
            f.Add(entity, new InputBuffer { Active = true, Entity = entity });
            characters.Add(entity);
            Debug.Log("[viewer simulation] " + playerID + " spawned as " + character.CharacterID.Value + ", skin " + character.Costume);
            ChangeState(f, entity, stateMachine.InitialState.Hash);
        }

        /// <summary>Puts the character in the state and starts the animation that the state plays.</summary>
        private void ChangeState(Frame f, EntityRef entity, int stateHash)
        {
            Dictionary<int, State> states = new Dictionary<int, State>();
            if (!f.TryGet(entity, out StateMachine machine) || !f.TryFindAsset(machine.StateMachineData, out StateMachineData data))
            {
                return;
            }
            data.RetrieveStates(f, ref states);
            if (!states.TryGetValue(stateHash, out State state))
            {
                return;
            }
            machine.PreviousStateHash = machine.CurrentStateHash;
            machine.CurrentStateHash = stateHash;
            machine.CurrentStateName = state.Name.Value;
            f.Set(entity, machine);
            CustomAnimator animator = f.Get<CustomAnimator>(entity);
            foreach (StateBehaviour behaviour in state.Behaviours)
            {
                if (behaviour is PlayAnimation_Behaviour play && f.TryFindAsset(animator.AnimationsPool, out AnimationsPoolData pool)
                    && pool.TryGetClipFromHash(f, play.Animations[0].Animation.Hash, out AnimationClipData clip))
                {
                    animator.HighestWeightClipIndex = clip.ClipIndex;
                    animator.HighestWeightClipTime = FP._0;
                    f.Set(entity, animator);
                    Debug.Log("[viewer simulation] " + f.Get<StellarCharacter>(entity).PlayerID + " state " + state.Name.Value + ", animation " + clip.ClipName.Value);
                }
            }
        }

        /// <summary>Puts a character where the command says, facing its direction.</summary>
        private void Place(Frame f, CommandApplyPosition place)
        {
            if (!f.TryGet(place.EntityRef, out StellarCharacter character))
            {
                return;
            }
            f.Set(place.EntityRef, new Transform2D { Position = place.Position });
            GameEntity entity = f.Get<GameEntity>(place.EntityRef);
            entity.FacingDirection = place.Direction;
            f.Set(place.EntityRef, entity);
            Debug.Log("[viewer simulation] " + character.PlayerID + " placed at (" + place.Position.X.AsFloat.ToString("0.00") + ", " + place.Position.Y.AsFloat.ToString("0.00") + "), facing " + place.Direction);
        }

        private void SetPaused(Frame f, bool paused)
        {
            GameTimeManager time = f.Get<GameTimeManager>(gameTime);
            time.Paused = paused;
            f.Set(gameTime, time);
        }
    }
}
