using System.Linq;
using Photon.Deterministic;
using Player.Match;
using Quantum;
using UnityEngine;
using UnityEngine.Playables;
using Xunit;
using static Tests.MatchTests;

namespace Tests
{
    public class MatchViewTests
    {
        private static EntityView View(EntityRef entity) => StellarManager.Instance.SimulationSystem.EntityViewUpdater.GetView(entity);

        private static void Move(EntityRef entity, FP x, FP y)
        {
            Transform2D transform = Verified.Get<Transform2D>(entity);
            transform.Position = new FPVector2(x, y);
            Verified.Set(entity, transform);
        }

        [Fact]
        public void EachEntityGetsItsViewThatFollowsItsTransform()
        {
            RaceSimulation race = StartRace(GameModeID.LapsRace);
            race.Scripted = false;
            EntityView view = View(race.Runners[1]);
            GameEntityManager entity = view.GetComponent<GameEntityManager>();
            Assert.StartsWith("Player-1 - (SpeedRunner)", view.name);
            Assert.Equal(race.Runners[1], entity.Character.Data.EntityRef);

            Move(race.Runners[1], 12, 3);
            GameEntity gameEntity = Verified.Get<GameEntity>(race.Runners[1]);
            gameEntity.FacingDirection = -1;
            gameEntity.Scale = 2;
            Verified.Set(race.Runners[1], gameEntity);
            EngineHost.RunFrames(2);

            Assert.Equal(new Vector3(12, 3, 0), view.transform.position);
            Assert.Equal(180f, entity.MainTransform.localEulerAngles.y, 3);
            Assert.Equal(Vector3.one * 2, entity.MainTransform.localScale);

            Verified.Destroy(race.Runners[1]);
            EngineHost.RunFrames(2);
            Assert.Null(View(race.Runners[1]));
            Assert.False(view);
        }

        [Fact]
        public void TheCameraFramesTheRunners()
        {
            RaceSimulation race = StartRace(GameModeID.LapsRace);
            race.Scripted = false;
            Move(race.Runners[0], 40, 0);
            Move(race.Runners[1], 10, 6);
            race.FrameRunners(Verified);
            EngineHost.RunFrames(3);

            Camera camera = StellarManager.Instance.CameraSystem.Camera;
            Assert.Equal(25f, camera.transform.position.x, 2);
            Assert.Equal(3f, camera.transform.position.y, 2);
            foreach (EntityRef runner in race.Runners)
            {
                Vector3 onScreen = camera.WorldToScreenPoint(View(runner).transform.position);
                Assert.InRange(onScreen.x, 0, Screen.width);
                Assert.InRange(onScreen.y, 0, Screen.height);
                Assert.True(onScreen.z > 0);
            }
        }

        [Fact]
        public void AFramesSoundAndEffectEventsPlayTheNamedSoundAndEffect()
        {
            RaceSimulation race = StartRace(GameModeID.LapsRace);
            race.Scripted = false;
            EntityRef runner = race.Runners[0];
            Verified.Events.PlaySFX(RaceSimulation.JumpSFX, Verified.Get<Transform2D>(runner).Position, 0, false, runner);
            Verified.Events.PlayVFX(runner, new HashString(RaceSimulation.JumpVFX).Hash, default);
            VFXPlayAttributes there = new VFXPlayAttributes { OverridePosition = true, IsGlobalPosition = true, Position = new FPVector3(5, 1, 0) };
            Verified.Events.PlayVFX(EntityRef.None, new HashString("Explosion").Hash, there);
            EngineHost.RunFrames(3);

            Assert.Contains(RaceSimulation.JumpSFX, FMODUnity.RuntimeManager.PlayingEvents());
            VFXObject dust = View(runner).GetComponentsInChildren<VFXObject>(true).Single(v => v.ID == new HashString(RaceSimulation.JumpVFX));
            Assert.True(dust.gameObject.activeInHierarchy && dust.ParticleSystems[0].isPlaying);
            VFXObject explosion = Object.FindObjectsByType<VFXObject>(FindObjectsSortMode.None).Single(v => v.gameObject.activeInHierarchy && v.name.StartsWith("Explosion"));
            Assert.Equal(new Vector3(5, 1, 0), explosion.transform.position);
            Assert.True(explosion.ParticleSystems[0].isPlaying);
            Assert.False(View(race.Runners[1]).GetComponentsInChildren<VFXObject>(true).Single().gameObject.activeSelf);
        }

        [Fact]
        public void TheStageTimelinesLightAndMaterialTracksBlendTheirValues()
        {
            StartMatch(GameModeID.LapsRace);
            PlayableDirector timeline = Object.FindFirstObjectByType<StageManager>().MainTimeline;
            Light sun = Object.FindFirstObjectByType<LightController>().Scenelights[0].LightReference;
            MeshRenderer sky = GameObject.Find("Sky").GetComponent<MeshRenderer>();
            MaterialPropertyBlock block = new MaterialPropertyBlock();
            Assert.Equal(1f, sun.intensity);

            Assert.True(EngineHost.RunUntil(() => timeline.time >= StageContents.NightStart + 1, 600));
            Assert.InRange(sun.intensity, 0.55f, 0.65f);
            Assert.InRange(sun.color.b, 0.85f, 0.95f);
            sky.GetPropertyBlock(block);
            Assert.InRange(block.GetColor(StageContents.SkyColor).r, 0.73f, 0.82f);

            Assert.True(EngineHost.RunUntil(() => timeline.time >= StageContents.NightStart + 4.5, 600));
            Assert.Equal(0.2f, sun.intensity, 3);
            sky.GetPropertyBlock(block);
            Assert.Equal(0.1f, block.GetColor(StageContents.SkyColor).r, 3);
        }
    }
}
