// The Metro stage's objects: its scene's MapData (the map's data: Quantum creates the entities of its entity prototypes
// when the game starts and binds their scene views) holds one entity of each kind whose view the game has, each an
// EntityPrototype with its components and its EntityView, whose GameEntityManager updates the kind's view: a breakable
// glass (BreakableGlassManager; the entity's renderers), a trap door switch (TrapDoorSwitchManager, a poll updater), a
// spring and a rope (SpringLineRendererManager, SimpleLineRendererManager), a fan (ObjectRotator), an animated billboard
// (NonDeterministicAnimationManager, initialized when its entity is instantiated), a moving platform
// (DynamicStageElementVisualizer, at its first key frame) and a secret room's wall (SecretRoomTriggerManager); and the
// stage's blastzone (BlastzoneVisualizer).
// StageObjectsSimulation, beside the race's simulation, plays the simulation's part: a runner that reaches one of them
// breaks the glass, turns the switch on, pulls the spring's or the rope's line (to the runner, for a second), plays the
// billboard's animation or discovers the secret room.
using System.Collections.Generic;
using Photon.Deterministic;
using Quantum;
using UnityEngine;
using UnityEngine.Splines;

namespace Player.Match
{
    public static class StageObjects
    {
        public const string TouchedTrigger = "Touched";

        public static void Register()
        {
            Scenes.Extend(Scenes.GameManagerPrefab, root => root.GetComponentInChildren<StellarSimulationSystem>(true).With<StageObjectsSimulation>());
            Scenes.Extend("MetroStage", root =>
            {
                Build.Add<BlastzoneVisualizer>("Blastzone", root.transform);
                MapData map = Build.Add<MapData>("Map", root.transform);
                map.Asset = Scenes.Data<StagesData>("StagesData").GetStageData(StageID.Metro).Layouts[0].MapDataAsset;

                GameEntityManager glass = Entity<EntityComponentBreakableGlass>("BreakableGlass", map, 4, 1);
                BreakableGlassManager glassManager = glass.With<BreakableGlassManager>();
                glassManager.GlassObject = Build.Add<MeshRenderer>("Glass", glass.Visuals).gameObject;
                glass.RenderersManager = glass.With<GameEntityRenderManager>();
                glass.RenderersManager.Objects = new[] { new GameEntityRenderer { Target = glassManager.GlassObject.GetComponent<MeshRenderer>() } };

                GameEntityManager trapDoor = Entity<EntityComponentTrapDoorSwitch>("TrapDoorSwitch", map, 7, 0);
                TrapDoorSwitchManager trapDoorSwitch = trapDoor.With<TrapDoorSwitchManager>();
                trapDoorSwitch.SwitchPivot = Build.Object("SwitchPivot", trapDoor.Visuals).transform;
                trapDoorSwitch.OnRotation = 60;
                trapDoorSwitch.RotationSpeed = 360;
                trapDoor.AdditionalPollUpdaters = new GameEntityPollUpdater[] { trapDoorSwitch };

                GameEntityManager spring = Entity<EntityComponentSimpleLineRenderer>("Spring", map, 10, 1);
                spring.SimpleLineRendererManager = Line<SpringLineRendererManager>(spring);
                ((SpringLineRendererManager)spring.SimpleLineRendererManager).SpringCurve = AnimationCurve.Linear(0, 0, 1, 1);
                GameEntityManager rope = Entity<EntityComponentSimpleLineRenderer>("Rope", map, 13, 2);
                rope.SimpleLineRendererManager = Line<SimpleLineRendererManager>(rope);

                GameEntityManager fan = Entity<EntityComponentContinuousRotation>("Fan", map, 16, 3);
                Build.Add<ObjectRotator>("Blades", fan.Visuals).RotationSpeed = 90;

                GameEntityManager billboard = Entity<EntityComponentNonDeterministicAnimation>("Billboard", map, 19, 2);
                NonDeterministicAnimationManager animation = billboard.With<NonDeterministicAnimationManager>();
                animation.Animator = animation.With<Animator>();
                animation.Entity = billboard.Entity;
                PersistentCalls.Wire(billboard.gameObject, billboard.Entity, nameof(EntityView.OnEntityInstantiated), animation, nameof(NonDeterministicAnimationManager.Initialize));

                GameEntityManager platform = Entity<EntityComponentDynamicStageElement>("Platform", map, 22, 3);
                DynamicStageElementVisualizer track = Build.Add<SplineContainer>("Track", platform.Visuals).With<DynamicStageElementVisualizer>();
                track.TransformKeyFramesData = Scenes.Data<TransformKeyFramesDataAsset>("MetroPlatformKeyFrames");
                Build.Object("Platform", track.transform);

                GameEntityManager secretRoom = Entity<EntityComponentSecretRoomTrigger>("SecretRoom", map, 25, 0);
                SecretRoomTriggerManager wall = secretRoom.With<SecretRoomTriggerManager>();
                wall.WallMesh = Build.Add<MeshRenderer>("Wall", secretRoom.Visuals).gameObject;
                wall.View = secretRoom.Entity;
            });
        }

        /// <summary>A map entity at (x, y): an entity prototype with its transform, its GameEntity (visible, naming its
        /// entity) and the component T, and its scene view: the EntityView and the GameEntityManager that updates it.</summary>
        private static GameEntityManager Entity<T>(string name, MapData map, float x, float y) where T : EntityComponentBase
        {
            EntityPrototype prototype = Build.Add<EntityPrototype>(name, map.transform);
            prototype.transform.position = new Vector3(x, y, 0);
            prototype.With<EntityComponentTransform2D>();
            EntityComponentGameEntity gameEntity = prototype.With<EntityComponentGameEntity>();
            gameEntity.Prototype.Entity = prototype;
            gameEntity.Prototype.Visible = true;
            gameEntity.Prototype.FacingDirection = 1;
            gameEntity.Prototype.Scale = FP._1;
            prototype.With<T>();
            GameEntityManager entity = prototype.With<GameEntityManager>();
            entity.Entity = prototype.With<EntityView>();
            entity.MainTransform = Build.Object("Main", prototype.transform).transform;
            entity.RotationPivotTransform = Build.Object("RotationPivot", entity.MainTransform).transform;
            entity.RotationOffsetTransform = Build.Object("RotationOffset", entity.RotationPivotTransform).transform;
            entity.Visuals = Build.Object("Visuals", entity.RotationOffsetTransform).transform;
            PersistentCalls.Wire(prototype.gameObject, entity.Entity, nameof(EntityView.OnEntityInstantiated), entity, nameof(GameEntityManager.OnInstantiated));
            return entity;
        }

        /// <summary>A line between two points (its visuals shown while the entity's SimpleLineRenderer is visible).</summary>
        private static T Line<T>(GameEntityManager entity) where T : SimpleLineRendererManager
        {
            T line = Build.Add<T>("Line", entity.Visuals);
            line.VisualsGameObject = Build.Object("LineVisuals", line.transform, false);
            line.LineRenderer = Build.Serialized(line.VisualsGameObject.AddComponent<LineRenderer>());
            line.PointA = Build.Object("PointA", line.transform).transform;
            line.PointB = Build.Object("PointB", line.transform).transform;
            return line;
        }
    }

    /// <summary>The simulation's part of the stage's map entities in a race: a runner within reach of one changes it, once a
    /// game.</summary>
    public class StageObjectsSimulation : MonoBehaviour
    {
        /// <summary>How close a runner comes to an object to touch it.</summary>
        public static readonly FPVector2 Reach = new FPVector2(1, 3);

        /// <summary>How long a spring's or rope's line stays pulled to the runner that touched it.</summary>
        public static readonly FP LineSeconds = 1;

        private readonly HashSet<EntityRef> touched = new HashSet<EntityRef>();
        private readonly Dictionary<EntityRef, (EntityRef runner, FP end)> lines = new Dictionary<EntityRef, (EntityRef, FP)>();
        private QuantumGame game;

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
            if (game != callback.Game)
            {
                game = callback.Game;
                touched.Clear();
                lines.Clear();
            }
            Frame frame = callback.Frame;
            foreach (EntityRef entity in game.MapEntities)
            {
                EntityRef runner = race.Runners.Find(r => Touches(frame, r, entity));
                if (runner.IsValid && touched.Add(entity))
                {
                    Touch(frame, entity, runner);
                }
            }
            foreach (KeyValuePair<EntityRef, (EntityRef runner, FP end)> line in new List<KeyValuePair<EntityRef, (EntityRef, FP)>>(lines))
            {
                SimpleLineRenderer renderer = frame.Get<SimpleLineRenderer>(line.Key);
                renderer.PointB = frame.Get<Transform2D>(line.Value.runner).Position;
                renderer.Visible = RaceSimulation.Seconds(frame) < line.Value.end;
                frame.Set(line.Key, renderer);
                if (!renderer.Visible)
                {
                    lines.Remove(line.Key);
                }
            }
        }

        private static bool Touches(Frame frame, EntityRef runner, EntityRef entity)
        {
            if (!frame.TryGet(entity, out Transform2D transform))
            {
                return false;
            }
            FPVector2 distance = frame.Get<Transform2D>(runner).Position - transform.Position;
            return FPMath.Abs(distance.X) < Reach.X && FPMath.Abs(distance.Y) < Reach.Y;
        }

        /// <summary>What the runner's touch does to the object, by its components.</summary>
        private void Touch(Frame frame, EntityRef entity, EntityRef runner)
        {
            if (frame.Has<BreakableGlass>(entity))
            {
                GameEntity glass = frame.Get<GameEntity>(entity);
                glass.Visible = false;
                frame.Set(entity, glass);
            }
            if (frame.TryGet(entity, out TrapDoorSwitch trapDoorSwitch))
            {
                trapDoorSwitch.IsOn = true;
                frame.Set(entity, trapDoorSwitch);
            }
            if (frame.TryGet(entity, out SimpleLineRenderer line))
            {
                line.Visible = true;
                line.PointA = frame.Get<Transform2D>(entity).Position;
                line.PointB = frame.Get<Transform2D>(runner).Position;
                frame.Set(entity, line);
                lines[entity] = (runner, RaceSimulation.Seconds(frame) + LineSeconds);
            }
            if (frame.Has<NonDeterministicAnimation>(entity))
            {
                frame.Events.PlayNonDeterministicAnimation(entity, StageObjects.TouchedTrigger);
            }
            if (frame.Has<SecretRoomTrigger>(entity))
            {
                frame.Events.OnSecretRoomDiscovered(entity);
            }
            EntityView view = StellarManager.Instance.SimulationSystem.EntityViewUpdater.GetView(entity);
            Debug.Log("[Race] " + frame.Get<StellarCharacter>(runner).Nickname + " reaches the " + (view != null ? view.name : entity.ToString()));
        }
    }
}
