using System.Linq;
using Photon.Deterministic;
using Player.Match;
using Quantum;
using Tests.Support;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MatchTests
    {
        /// <summary>Starts a local match from the main menu as local play does (SceneLoader.LoadLevel with the local
        /// players and the CPUs), runs until its runners are up; the race simulation of the match.</summary>
        internal static RaceSimulation StartMatch(HashString gameMode, int cpus = 1)
        {
            GameStart.ToMainMenu();
            GameManager gameManager = GameManager.Instance;
            StellarDataSystem data = StellarManager.Instance.DataSystem;
            var npcs = Enumerable.Range(0, cpus).Select(i => new CharacterSpawnData { CharacterID = new HashString("SpeedRunner"), Nickname = "CPU" + (i + 1) }).ToList();
            gameManager.SceneLoader.LoadLevel(data.LocalPlayers, npcs, StageID.Metro, "Default", gameMode);
            Assert.True(EngineHost.RunUntil(() => RaceSimulation.Current.Runners.Count == 1 + cpus && RaceSimulation.Current.Runners.All(r => StellarManager.Instance.SimulationSystem.EntityViewUpdater.GetView(r) != null), 600), "The runners did not spawn");
            return RaceSimulation.Current;
        }

        /// <summary>A match started and run until the race starts (the players' input enabled); its race simulation.</summary>
        internal static RaceSimulation StartRace(HashString gameMode, int cpus = 1)
        {
            RaceSimulation race = StartMatch(gameMode, cpus);
            Assert.True(EngineHost.RunUntil(() => GameManager.Instance.UIManager.MatchHUD.MatchInputEnabled, 600), "The race did not start");
            return race;
        }

        internal static Frame Verified => QuantumRunner.Default.Game.Frames.Verified;

        [Fact]
        public void RunnersWithEqualRoundsWonArePlacedByTheirTimeAlive()
        {
            RaceSimulation race = StartRace(GameModeID.LapsRace, 2);
            race.Scripted = false;
            (int roundsWon, int aliveSeconds)[] stats = { (0, 40), (1, 30), (0, 50) };
            for (int i = 0; i < stats.Length; i++)
            {
                PlayerStats playerStats = Verified.Get<PlayerStats>(race.Runners[i]);
                playerStats.RoundsWon = stats[i].roundsWon;
                playerStats.AliveTimer = stats[i].aliveSeconds;
                Verified.Set(race.Runners[i], playerStats);
            }
            Verified.Events.NotifyRaceEnd();
            EngineHost.RunFrames(5);

            GameStateManager state = GameManager.Instance.GameStateManager;
            string local = StellarManager.Instance.DataSystem.LocalPlayers[0].Nickname;
            Assert.Equal(new[] { "CPU1", "CPU2", local }, state.PlayerRaceResults.Select(r => r.PlayerSimulationData.Nickname));
            Assert.Equal(new[] { 0, 1, 2 }, state.PlayerRaceResults.Select(r => r.MatchPlacement));
            Assert.Equal(state.PlayerRaceResults[0].PlayerID, state.WinnerPlayerID);
            Assert.Equal("CPU1", GameManager.Instance.UIManager.MatchHUD.HUDEndAnimation.UsernameText.text);
        }

        [Fact]
        public void TheHoldBarFillsWhileHeldDrainsWhenLetGoAndQuitsOnceFull()
        {
            StartRace(GameModeID.LapsRace, 0).Scripted = false;
            StellarManager.Instance.InputSystem.SetInputMode("CampaignDialogue", InputContext.UI);
            PauseHoldBar bar = new GameObject("HoldBar").AddComponent<PauseHoldBar>();
            bar.Animator = bar.gameObject.AddComponent<Animator>();
            bar.HoldBar = bar.gameObject.AddComponent<UnityEngine.UI.Image>();
            int Run(int frames, bool held)
            {
                int quits = 0;
                for (int i = 0; i < frames; i++)
                {
                    if (held)
                    {
                        UnityEngine.InputSystem.InputHost.Hold(UnityEngine.InputSystem.Key.Tab);
                    }
                    else
                    {
                        UnityEngine.InputSystem.InputHost.Release(UnityEngine.InputSystem.Key.Tab);
                    }
                    EngineHost.Frame();
                    quits += bar.CheckHoldBar() ? 1 : 0;
                }
                return quits;
            }

            Assert.Equal(0, Run(30, true));
            Assert.InRange(bar.HoldBar.fillAmount, 0.37f, 0.41f);
            Assert.Contains(bar.HoldSFX, FMODUnity.RuntimeManager.PlayingEvents());
            Assert.Equal(0, Run(10, false));
            Assert.InRange(bar.HoldBar.fillAmount, 0.10f, 0.16f);
            Assert.DoesNotContain(bar.HoldSFX, FMODUnity.RuntimeManager.PlayingEvents());
            int frames = 1;
            while (Run(1, true) == 0 && frames < 120)
            {
                frames++;
            }
            Assert.InRange(frames, 45, 55);
            Assert.Equal(0f, bar.HoldBar.fillAmount);
            Assert.True(bar.Animator.GetBool("Complete"));
        }

        [Fact]
        public void TrainingsRestartEventResetsItsAdjustmentsAndPromptsAndRestartsTheLevel()
        {
            StartRace(GameModeID.Training, 0);
            TrainingMatchHUD hud = (TrainingMatchHUD)GameManager.Instance.UIManager.MatchHUD;
            hud.GameAdjustmentOptions.GameSpeedSelector.SetDefaultOption(4);
            hud.GameAdjustmentOptions.FrameByFrameSelector.SetDefaultOption(1);
            Assert.Equal(FP._2, hud.GameAdjustmentOptions.GameSpeed);
            QuantumGame game = QuantumRunner.Default.Game;

            Verified.Events.RestartTrainingMatch();
            EngineHost.RunFrames(2);

            Assert.False(hud.GameAdjustmentOptions.IsFrameByFrameActive);
            Assert.Equal(FP._1, hud.GameAdjustmentOptions.GameSpeed);
            Assert.Equal(2, hud.GameAdjustmentOptions.GameSpeedIndex);
            Assert.True(hud.StartFrameByFramePrompt.gameObject.activeSelf);
            Assert.False(hud.ExitFrameByFramePrompt.gameObject.activeSelf);
            Assert.True(EngineHost.RunUntil(() => QuantumRunner.Default != null && QuantumRunner.Default.Game != game && hud.CharacterHUD.Initialized, 900), "The level did not restart");
            Assert.Equal(0, EngineHost.ExceptionCount);
        }

        [Fact]
        public void ThePauseMenuPausesResumesAndQuitsToTheMainMenu()
        {
            StartRace(GameModeID.LapsRace);
            RegularPauseMenu pause = (RegularPauseMenu)GameManager.Instance.UIManager.MatchHUD.PauseMenu;

            GameStart.Press("Escape");
            Assert.True(pause.PauseActive);
            Assert.Equal(0f, Time.timeScale);
            int frame = Verified.Number;
            EngineHost.RunFrames(30);
            Assert.Equal(frame, Verified.Number);

            GameStart.Press("Enter");
            Assert.False(pause.PauseActive);
            Assert.Equal(1f, Time.timeScale);
            Assert.True(Verified.Number > frame);

            GameStart.Press("Escape", "Down", "Down", "Enter", "Enter");
            Assert.True(EngineHost.RunUntil(() => GameStart.Screen == "TitleScreen" || GameStart.Screen == "MainMenuHub", 900), "Not back in the main menu: " + GameStart.Screen);
            Assert.Null(QuantumRunner.Default);
        }

        [Fact]
        public void AnEmoteShowsAboveItsRunner()
        {
            RaceSimulation race = StartRace(GameModeID.LapsRace);
            race.Scripted = false;
            GameManager.Instance.SaveManager.Data.HudOnlyEmotes = false;
            EmotesManager emotes = GameManager.Instance.UIManager.MatchHUD.EmotesManager;

            GameStart.Press("P", "Digit2");

            GameplayEmote emote = emotes.RunnerEmotes[0];
            Assert.True(emote.gameObject.activeSelf && emote.IsActive);
            Assert.Equal("Laugh", emote.CurrentEmoteID);
            Assert.True(emote.EmoteGraphicAnimator.Animator.GetBool("Laugh"));
            Transform head = ((SpeedRunnersCharacterManager)emotes.LocalCharacterData.StellarCharacterManager).CharacterIndicatorPoint;
            Vector3 above = StellarManager.Instance.CameraSystem.Camera.WorldToScreenPoint(head.position);
            Assert.Equal(above.x, emote.RectTransform.position.x, 2);
            Assert.Equal(above.y, emote.RectTransform.position.y, 2);
            Assert.Equal(race.Runners[0], emote.CharacterEntity);

            GameStart.Press("Wait:240", "P", "Digit2"); // once the first has faded, a second emote shows in its place
            Assert.True(emote.gameObject.activeSelf && emote.IsActive);
        }

        [Fact]
        public void ALocalRaceFromTheMenusShowsItsCountdownRoundsAndWinner()
        {
            GameStart.ToMainMenu();
            GameStart.Press("Enter", "Enter", "E", "Enter", "Right", "Enter"); // the local hub's versus, past the tutorial's prompt
            GameStart.Press("Enter", "R", "Right", "Enter", "Down", "Down", "Enter", "Enter", "R", "Space"); // a runner and a CPU
            GameStart.Press("Right", "Enter"); // Metro
            Assert.True(EngineHost.RunUntil(() => GameManager.Instance.UIManager.MatchHUD is RaceMatchHUD hud && hud.HUDIntroAnimation.gameObject.activeSelf, 1200), "No race");
            RaceMatchHUD race = (RaceMatchHUD)GameManager.Instance.UIManager.MatchHUD;
            Assert.True(race.HUDIntroAnimation.CountdownAnimator.GetBool("IntroAnimationRight"));
            Assert.Equal("Player 1", race.ActiveCharacterHUDs[0].NicknameText.text); // the local player's tag
            CharacterHUD cpu = race.ActiveCharacterHUDs[1];
            string cpuName = Verified.Get<StellarCharacter>(RaceSimulation.Current.Runners[1]).Nickname;

            Assert.True(EngineHost.RunUntil(() => race.HUDEndAnimation.gameObject.activeSelf, 1800), "No round end");
            Assert.Equal(cpuName, race.HUDEndAnimation.UsernameText.text);
            Assert.True(cpu.Medals[0].Medal.gameObject.activeSelf);
            Assert.False(cpu.Medals[1].Medal.gameObject.activeSelf);
            Assert.True(EngineHost.RunUntil(() => Object.FindFirstObjectByType<WinnerScreen>() is WinnerScreen winner && winner.Enabled, 6000), "No winner screen");
            Assert.Equal(cpuName, Object.FindFirstObjectByType<WinnerScreen>().OnlineBadge.PlayerNameText.text);
            Assert.Equal(3, GameManager.Instance.GameStateManager.WinnerPlayerStats.RoundsWon);
        }

        [Fact]
        public void ALapsRaceShowsItsCountdownLapsPlacementsAndResults()
        {
            StartMatch(GameModeID.LapsRace);
            LapsRaceMatchHUD hud = (LapsRaceMatchHUD)GameManager.Instance.UIManager.MatchHUD;
            LapsAndPlacementManager laps = hud.LapsAndPlacementManager;

            Assert.True(EngineHost.RunUntil(() => hud.HUDIntroAnimation.gameObject.activeSelf, 600), "No intro");
            Assert.True(hud.HUDIntroAnimation.CountdownAnimator.GetBool("IntroAnimationRight"));
            Assert.True(hud.CountdownAnimator.GetBool("Show"));
            Assert.Equal("1/3", laps.LapText.text);
            Assert.True(EngineHost.RunUntil(() => hud.MatchInputEnabled, 600), "The race did not start");
            Assert.True(hud.MatchElementsAnimator.GetBool("Show"));

            Assert.Equal("1st", laps.PlacementImage.sprite.name);
            Assert.True(EngineHost.RunUntil(() => laps.PlacementImage.sprite.name == "2nd", 600), "No overtaking");
            Assert.True(EngineHost.RunUntil(() => laps.LapText.text == "2/3", 600), "No lap");
            Assert.True(EngineHost.RunUntil(() => laps.LapText.text == "3/3", 600), "No final lap");
            Assert.True(laps.FinalLapContainerAnimator.GetBool("Show"));

            Assert.True(EngineHost.RunUntil(() => hud.HUDEndAnimation.gameObject.activeSelf, 600), "No round end");
            Assert.Equal("CPU1", hud.HUDEndAnimation.UsernameText.text);
            Assert.True(EngineHost.RunUntil(() => Object.FindFirstObjectByType<WinnerScreen>() is WinnerScreen winner && winner.Enabled, 900), "No winner screen");
            WinnerScreen screen = Object.FindFirstObjectByType<WinnerScreen>();
            Assert.Equal("CPU1", screen.OnlineBadge.PlayerNameText.text);
            Assert.Equal("CPU1", GameManager.Instance.GameStateManager.PlayerRaceResults[0].PlayerSimulationData.Nickname);
            Assert.Equal(0, EngineHost.ExceptionCount);
        }
    }
}
