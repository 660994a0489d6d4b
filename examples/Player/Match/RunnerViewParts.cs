// The runner view's animation parts, added to the runner's prefab (RunnerView): its model's Animator driven by the
// CustomAnimatorManager from the entity's CustomAnimator (the clips of the characters' animations pool), the
// GameEntityObjectsManager with the runner's rig, whose objects the clips' baked visibility shows and hides (the speed
// lines, shown while it runs), and the GameEntityEntityLightReciever with the renderers the stage's lights reach.
// RunnerAnimations, beside the race's simulation, plays the simulation's part: each runner's CustomAnimator plays Run
// while the runner moves and Idle while it stands.
using System.Collections.Generic;
using Photon.Deterministic;
using Quantum;
using UnityEngine;

namespace Player.Match
{
    public static class RunnerViewParts
    {
        public const string Rig = "Runner";
        public const string SpeedLines = "SpeedLines";

        /// <summary>Adds the parts to the runner's prefab (MatchViews extends it with them before RunnerView.Register builds
        /// it for its view asset).</summary>
        public static void Add(GameObject root)
        {
            GameEntityManager entity = root.GetComponent<GameEntityManager>();
            Animator model = Build.Add<Animator>("Model", entity.Visuals);
            entity.CustomAnimator = entity.With<CustomAnimatorManager>();
            entity.CustomAnimator.TargetRigID = new HashString(Rig);
            entity.CustomAnimator.OutputAnimator = model;
            entity.CustomAnimator.AnimationsPoolData = Scenes.Data<AnimationsPoolDataAsset>("Assets/Resources/DB/Characters/Animations/CharacterAnimations.asset");
            entity.ObjectsManager = entity.With<GameEntityObjectsManager>();
            EntityRig rig = new EntityRig { ID = new HashString(Rig), RigRoot = model.gameObject };
            rig.ExtraHandsSlot = Build.Object("ExtraHandsSlot", model.transform).transform;
            rig.LeftHandSlot = Build.Object("LeftHandSlot", model.transform).transform;
            rig.RightHandSlot = Build.Object("RightHandSlot", model.transform).transform;
            rig.Objects = new[] { new EntityObject(SpeedLines, Build.Add<MeshRenderer>(SpeedLines, model.transform, false).gameObject, false) };
            entity.ObjectsManager.Rigs = new[] { rig };
            entity.With<GameEntityEntityLightReciever>().AffectedRenderers = new[] { new GameEntityRenderer { Target = rig.Objects[0].ObjectReference.GetComponent<MeshRenderer>() } };
        }
    }

    /// <summary>The simulation's part of the runners' animation in a race: Run while a runner moves, Idle while it stands
    /// (each clip's time running from 0 when it starts, looped over its duration).</summary>
    public class RunnerAnimations : MonoBehaviour
    {
        public static readonly HashString Idle = new HashString("Idle");
        public static readonly HashString Run = new HashString("Run");

        private readonly Dictionary<EntityRef, FPVector2> positions = new Dictionary<EntityRef, FPVector2>();

        private void Awake()
        {
            QuantumCallback.Subscribe<CallbackSimulateFinished>(this, OnSimulateFinished);
        }

        private void OnSimulateFinished(CallbackSimulateFinished callback)
        {
            RaceSimulation race = RaceSimulation.Current;
            if (callback.Game.IsDestroyed || race == null || !race.Scripted)
            {
                return;
            }
            Frame frame = callback.Frame;
            foreach (EntityRef runner in race.Runners)
            {
                if (!frame.TryGet(runner, out CustomAnimator animator))
                {
                    GameEntityData data = frame.SimulationConfig.GetCharacterGameEntityData(frame, new HashString { Hash = frame.Get<StellarCharacter>(runner).CharacterID });
                    if (data == null)
                    {
                        continue; // a character without its entity data (only some have theirs here) has no animations
                    }
                    animator = new CustomAnimator { Active = true, Entity = runner, AnimationsPool = data.AnimationsPoolData, HighestWeightClipIndex = -1 };
                }
                FPVector2 position = frame.Get<Transform2D>(runner).Position;
                bool moving = positions.TryGetValue(runner, out FPVector2 last) && position != last;
                positions[runner] = position;
                if (frame.TryFindAsset(animator.AnimationsPool, out AnimationsPoolData pool) && pool.TryGetClipFromHash(frame, (moving ? Run : Idle).Hash, out AnimationClipData clip))
                {
                    FP time = clip.ClipIndex == animator.HighestWeightClipIndex ? animator.HighestWeightClipTime + FP._1 / frame.SessionConfig.UpdateFPS : FP._0;
                    animator.HighestWeightClipIndex = clip.ClipIndex;
                    animator.HighestWeightClipTime = time < clip.Duration ? time : FP._0;
                    FixedArray<CustomAnimatorPlayableClipInfo> clips = animator.CurrentClips;
                    clips[0] = new CustomAnimatorPlayableClipInfo { ClipIndex = clip.ClipIndex, Time = animator.HighestWeightClipTime, RuntimeWeight = FP._1 };
                }
                frame.Set(runner, animator);
            }
        }
    }
}
