// The logo parade, the match loading screen, the autosave icon, and the match's camera, intro banners, names
// above the runners, blastzone explosions, stage objects and runner animations.
using System.Collections.Generic;
using System.Linq;
using Photon.Deterministic;
using Player.Match;
using Quantum;
using Tests.Support;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;
using static Tests.MatchTests;

namespace Tests
{
    public class ViewsTests
    {
        private static MainMenu Menu => GameManager.Instance?.UIManager.MainMenu;

        /// <summary>A new start from Init, run until the main menu shows its logo parade; the parade.</summary>
        private static LogoParadeScreen ToLogoParade()
        {
            Player.Program.Start("Init", GameStart.NewDataFolder());
            Assert.True(EngineHost.RunUntil(() => Menu != null && Menu.CurrentScreenID == "LogoParadeScreen" && Menu.GetMainMenuScreen("LogoParadeScreen").ScreenActive, 600));
            return (LogoParadeScreen)Menu.GetMainMenuScreen("LogoParadeScreen");
        }

        private static bool Shown(Animator logo) => logo.GetBool("Show") && !logo.GetBool("Hide");

        [Fact]
        public void TheStartShowsTheLogosOneAfterTheOtherThenTheTitle()
        {
            LogoParadeScreen parade = ToLogoParade();
            Assert.False(Player.Program.IsReady());
            List<string> shown = new List<string>();
            int frames = 0;
            while (Menu.CurrentScreenID == "LogoParadeScreen" && frames++ < 600)
            {
                EngineHost.Frame();
                shown.AddRange(parade.LogoGroup.Where(l => Shown(l) && !shown.Contains(l.name)).Select(l => l.name));
                Assert.True(parade.LogoGroup.Count(Shown) <= 1);
            }

            Assert.Equal(Player.Start.StartScreens.Logos, shown);
            Assert.All(parade.LogoGroup, logo => Assert.True(logo.GetBool("Hide")));
            Assert.InRange(frames, 300, 360);
            Assert.True(Player.Program.WaitReady());
            Assert.Equal("TitleScreen", GameStart.Screen);
        }

        [Fact]
        public void EachKeyDuringTheParadeSkipsAheadALogoOrTheWaitBetweenThem()
        {
            LogoParadeScreen parade = ToLogoParade();
            Assert.True(EngineHost.RunUntil(() => Shown(parade.LogoGroup[0]), 60));
            void Skip()
            {
                InputHost.Press(Key.Space);
                EngineHost.RunFrames(2);
            }

            Skip();
            Assert.True(parade.LogoGroup[0].GetBool("Hide"));
            Assert.False(parade.LogoGroup[1].GetBool("Show"));
            Skip();
            Assert.True(Shown(parade.LogoGroup[1]));
            Skip();
            Assert.True(parade.LogoGroup[1].GetBool("Hide"));
            Assert.Equal("LogoParadeScreen", GameStart.Screen);
            Skip();
            Assert.Equal("TitleScreen", GameStart.Screen);
        }

        [Fact]
        public void AMatchLoadsBehindTheMatchLoadingScreenWithItsDotsAndAScreenBehindTheSimpleOne()
        {
            GameStart.ToMainMenu();
            LoadingUIManager loading = GameManager.Instance.UIManager.LoadingUIManager;
            LoadingTextAnimation dots = loading.MatchLoadingScreen.GetComponentInChildren<LoadingTextAnimation>(true);
            StellarDataSystem data = StellarManager.Instance.DataSystem;
            GameManager.Instance.SceneLoader.LoadLevel(data.LocalPlayers, new List<CharacterSpawnData>(), StageID.Metro, "Default", GameModeID.Race);
            List<string> shownDots = new List<string>();
            Assert.True(EngineHost.RunUntil(() =>
            {
                if (loading.MatchLoadingScreen.LoadingScreenActive)
                {
                    if (dots.DotsText.text != "" && shownDots.LastOrDefault() != dots.DotsText.text)
                    {
                        shownDots.Add(dots.DotsText.text);
                    }
                    Assert.Equal("Loading...", loading.MatchLoadingScreen.TempMessage.text);
                    Assert.False(loading.SimpleLoadingScreen.LoadingScreenActive);
                }
                return GameManager.Instance.UIManager.MatchHUD != null && GameManager.Instance.UIManager.MatchHUD.MatchInputEnabled;
            }, 900));
            Assert.Equal(new[] { ".", "..", "..." }, shownDots.Take(3));
            Assert.False(loading.MatchLoadingScreen.LoadingScreenActive);

            GameManager.Instance.SceneLoader.LoadScreenScene("MainMenu", true);
            EngineHost.RunFrames(2);
            Assert.True(loading.SimpleLoadingScreen.LoadingScreenActive);
            Assert.False(loading.MatchLoadingScreen.gameObject.activeSelf);
        }

        [Fact]
        public void TheAutosaveIconShowsWhileTheSaveIsWritten()
        {
            GameStart.ToMainMenu();
            AutoSaveIcon icon = GameManager.Instance.SaveManager.AutoSaveIcon;
            Assert.False(icon.gameObject.activeSelf);

            Assert.True(GameStart.Saving(() =>
            {
                GameManager.Instance.SaveManager.Save();
                Assert.True(icon.gameObject.activeSelf);
                Assert.True(icon.Animator.GetBool("Anim"));
            }));
            Assert.False(icon.gameObject.activeSelf);
        }

        [Fact]
        public void TheRaceCameraIsSpeedRunnersCameraWhoseFieldOfViewAndDistanceFollowTheSetting()
        {
            StartRace(GameModeID.Race);
            StellarCameraSystem cameras = StellarManager.Instance.CameraSystem;
            SpeedRunnersCamera camera = Assert.IsType<SpeedRunnersCamera>(cameras.ActiveCamera);
            Assert.Equal(MatchViews.StageCameraID, camera.ID.Value);
            for (int setting = 2; setting >= 0; setting--)
            {
                GameManager.Instance.SaveManager.Data.CameraFieldOfViewIndex = setting;
                EngineHost.RunFrames(2);
                float fov = MatchViews.FieldsOfView[setting];
                Assert.Equal(fov, camera.VirtualCamera.m_Lens.FieldOfView);
                Assert.Equal(fov, cameras.Camera.fieldOfView);
                float distance = camera.CameraView.Height.AsFloat * 0.5f / Mathf.Tan(fov * Mathf.Deg2Rad * 0.5f);
                Assert.Equal(-distance, camera.transform.position.z, 2);
            }
        }

        [Fact]
        public void TheIntroBannersShowTheRunnersFrontFirstUntilTheGoAndTheirNamesStayAboveThem()
        {
            RaceSimulation race = StartMatch(GameModeID.Race, 2);
            IntroBanners banners = Object.FindFirstObjectByType<IntroBanners>();
            Assert.True(EngineHost.RunUntil(() => banners.Banners.Any(b => b.Initialized), 300));
            EngineHost.RunFrames(2);
            string local = GameManager.Instance.UIManager.GetCharacterNickname(StellarManager.Instance.SimulationSystem.GetCharacter(race.Runners[0]));
            Assert.False(banners.Banners[0].Initialized);
            Assert.Equal(new[] { "CPU2", "CPU1", local }, banners.Banners.Skip(1).Select(b => b.UsernameText.text));
            Assert.All(banners.Banners.Skip(1), b => Assert.True(b.Animator.GetBool("ShowBanner")));
            Assert.Equal("SpeedRunner_IntroBanner", banners.Banners[3].BannerCharacterIcon.sprite.name);

            SpeedRunnersMatchHUD hud = GameManager.Instance.UIManager.MatchHUD;
            Assert.Equal(new[] { local, "CPU1", "CPU2" }, hud.CharacterNameIndicators.Take(3).Select(n => n.Name.text));
            Assert.Equal(new[] { true, false, false }, hud.CharacterNameIndicators.Take(3).Select(n => n.IsLocal));
            Assert.All(hud.CharacterNameIndicators.Take(3), n => Assert.True(n.isActiveAndEnabled));
            Assert.False(hud.CharacterNameIndicators[3].gameObject.activeSelf);

            Assert.True(EngineHost.RunUntil(() => hud.MatchInputEnabled, 600));
            Assert.All(banners.Banners.Skip(1), b => Assert.True(b.Animator.GetBool("HideBanner")));
            Assert.All(hud.CharacterNameIndicators.Take(3), n => Assert.True(n.isActiveAndEnabled));
        }

        [Fact]
        public void AKnockoutExplodesWhereTheRunnerWasAndShakesTheCameraAndTheFirstOneARoundChainsTheScreenExplosions()
        {
            RaceSimulation race = StartRace(GameModeID.Race);
            SpeedRunnersCamera camera = (SpeedRunnersCamera)StellarManager.Instance.CameraSystem.ActiveCamera;
            BlastzoneExplosionsHandler explosions = Object.FindFirstObjectByType<BlastzoneExplosionsHandler>();
            bool suddenDeathSound = false;
            List<string> Explosions()
            {
                List<string> shown = new List<string>();
                for (int i = 0; i < 90; i++)
                {
                    shown.AddRange(explosions.GetComponentsInChildren<VFXObject>().Select(v => v.name).Except(shown));
                    suddenDeathSound |= FMODUnity.RuntimeManager.PlayingEvents().Contains(MatchViews.ScreenExplosionSFX);
                    EngineHost.Frame();
                }
                return shown;
            }
            void Knockout() => Verified.Events.CharacterKnockout(race.Runners[1], Verified.Get<Transform2D>(race.Runners[1]).Position, true);

            Assert.True(EngineHost.RunUntil(() => camera.ImpulseSource.GeneratedImpulses.Count == 1, 900), "The first round did not end");
            Assert.True(Object.FindFirstObjectByType<BlastzoneHUD>().ExplosionCameraUpdater.gameObject.activeSelf);
            race.Scripted = false;
            List<string> first = Explosions();
            Transform knockout = explosions.KnockoutVFXList[0].transform;
            Transform nearest = explosions.ScreenExplosion.transform.Cast<Transform>().OrderBy(t => (t.localPosition - knockout.localPosition).sqrMagnitude).First();
            Assert.Equal(new[] { "KnockoutExplosion0", nearest.name }, first.Take(2));
            Assert.Equal(4, first.Count(n => n.StartsWith("ScreenExplosion")));
            Assert.True(suddenDeathSound);
            Assert.Equal(new Vector3(0, -1, 0), camera.ImpulseSource.GeneratedImpulses.Single().Velocity);

            Knockout();
            Assert.Equal(new[] { "KnockoutExplosion1" }, Explosions());
            Assert.Equal(2, camera.ImpulseSource.GeneratedImpulses.Count);

            Verified.Events.OnResetRaceRound();
            Knockout();
            Assert.Equal(5, Explosions().Count);
        }

        [Fact]
        public void TheStageObjectsChangeWhenARunnerReachesThem()
        {
            StartRace(GameModeID.Race);
            MapData map = Object.FindFirstObjectByType<MapData>();
            T View<T>(string name) where T : Component => map.transform.Find(name).GetComponentInChildren<T>();
            SimpleLineRendererManager spring = View<SpringLineRendererManager>("Spring");
            Assert.True(View<BreakableGlassManager>("BreakableGlass").GlassObject.GetComponent<Renderer>().enabled);
            Assert.False(spring.VisualsGameObject.activeSelf);
            Assert.Equal(new Vector3(22, 4, 0), View<DynamicStageElementVisualizer>("Platform").transform.GetChild(0).position);

            Assert.True(EngineHost.RunUntil(() => spring.VisualsGameObject.activeSelf, 300));
            Assert.False(View<BreakableGlassManager>("BreakableGlass").GlassObject.GetComponent<Renderer>().enabled);
            Assert.True(EngineHost.RunUntil(() => !spring.VisualsGameObject.activeSelf, 120));
            Assert.True(EngineHost.RunUntil(() => Verified.Get<SpeedRunnersCharacter>(RaceSimulation.Current.Runners[1]).DistanceTraveled > 40, 600));
            Assert.Equal(60f, View<TrapDoorSwitchManager>("TrapDoorSwitch").SwitchPivot.eulerAngles.z, 1);
            Assert.True(View<NonDeterministicAnimationManager>("Billboard").Animator.GetBool(StageObjects.TouchedTrigger));
            Assert.NotEqual(0f, View<ObjectRotator>("Fan").transform.localEulerAngles.z);
            SecretRoomTriggerManager secretRoom = View<SecretRoomTriggerManager>("SecretRoom");
            MaterialPropertyBlock block = new MaterialPropertyBlock();
            secretRoom.WallMesh.GetComponent<Renderer>().GetPropertyBlock(block);
            Assert.Equal(secretRoom.MinAlpha, block.GetFloat(secretRoom.AlphaShaderProperty), 3);
        }

        [Fact]
        public void ARunnersViewShowsItsRunAnimationWhileItMovesAndItsIdleOneWhileItStands()
        {
            RaceSimulation race = StartMatch(GameModeID.Race);
            GameObject speedLines = StellarManager.Instance.SimulationSystem.EntityViewUpdater.GetView(race.Runners[0]).GetComponent<GameEntityManager>().ObjectsManager.Rigs[0].Objects[0].ObjectReference;
            EngineHost.RunFrames(5);
            Assert.False(speedLines.activeSelf);

            Assert.True(EngineHost.RunUntil(() => speedLines.activeSelf, 600));
            Assert.Equal(1, Verified.Get<CustomAnimator>(race.Runners[0]).HighestWeightClipIndex);
            Assert.True(GameManager.Instance.UIManager.MatchHUD.MatchInputEnabled);
            Assert.True(EngineHost.RunUntil(() => !speedLines.activeSelf, 900));
            Assert.True(Verified.Get<PlayerStats>(race.Runners[1]).RoundsWon == 1);
        }
    }
}
