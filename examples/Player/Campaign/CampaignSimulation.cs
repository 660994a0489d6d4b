// The part of a campaign chapter that the game's simulation systems play (the first commit holds none of them): a host
// system (QuantumGame.HostSystems) of the campaign's games, beside RaceSimulation, which spawns the runners, answers
// their loading, shows the intro, runs the runners and plays a race's rounds. Once the loading is over it raises the
// mode's start (CampaignMatchLoadedAndReady, EscapeRoomStarted, BossFightStarted) and answers the client's setup
// command: the chapter's dialogue (PlayCampaignDialogue) when it has one, the intro when it has none or once the
// dialogue is over (CommandCampaignDialogueFinished).
// - A race (CampaignRace, CampaignLapsRace, CampaignHazardsRace) ends as RaceSimulation ends it; then the client's
//   CommandCampaignChapterFinished saves the chapter's time (SaveChapterBestTime) and completes it
//   (CampaignChapterCompleted), its CommandCampaignRestartMatch restarts the race (the mode's restart event).
// - An escape room's timer (EscapeRoomGameModeManager) runs from the go: the runner that reaches the goal completes the
//   room (the race's end, EscapeRoomCompleted, its time); the timer's end restarts the course (RestartEscapeRoomCourse).
// - In a boss fight (BossFight, and the Endless modes, boss fights too) the boss (its HUD info, both health bars full)
//   runs ahead of the runner, a little faster: each press of the runner's first ability (AbilityOne) hits it, a point of its health
//   (UpdateBossHealthPointsHUD); a runner that falls behind the screen's edge loses half a heart
//   (UpdatePlayerHealthPointsHUD) and is put back behind the boss. The boss without health ends the fight
//   (BossFightCompleted, the race's end, the chapter's time and completion); the runner without hearts restarts it
//   (RestartBossFight).
// Once the mode's end is raised, RaceSimulation leaves the frame (Scripted false).
// It prints "[Campaign] …" lines.
using Photon.Deterministic;
using Player.Match;
using Quantum;
using UnityEngine;

namespace Player.Campaign
{
    public class CampaignSimulation : SystemBase
    {
        /// <summary>Where the escape room's goal is, in units along the stage, and its timer's seconds.</summary>
        public static readonly FP EscapeRoomGoal = 120;
        public const int EscapeRoomSeconds = 10;

        /// <summary>The boss's health points, the player's stamina (half hearts), the boss's speed and its lead.</summary>
        public const int BossHealth = 3;
        public const int PlayerStamina = 6;
        public static readonly FP BossSpeed = 12;
        public static readonly FP BossLead = 4;

        private readonly HashString mode;
        private bool started;
        private bool over;
        private FP goTime = -1;
        private EntityRef manager;
        private FP bossX;
        private int bossHealth = BossHealth;
        private int stamina = PlayerStamina;
        private bool abilityHeld;

        public CampaignSimulation(HashString mode)
        {
            this.mode = mode;
            Enabled = IsRace || mode == GameModeID.EscapeRoom || IsBossFight;
        }

        private bool IsRace => mode == GameModeID.CampaignRace || mode == GameModeID.CampaignLapsRace || mode == GameModeID.CampaignHazardsRace;

        private bool IsBossFight => mode == GameModeID.BossFight || mode == GameModeID.EndlessFalcon || mode == GameModeID.EndlessFrog;

        public static void Register()
        {
            QuantumGame.HostSystems.Add((runtime, simulation) => new CampaignSimulation(runtime.MatchRules?.GameMode ?? default));
        }

        public override void Update(Frame f)
        {
            RaceSimulation race = RaceSimulation.Current;
            race.HoldIntro = true;
            if (!race.LoadingFinished)
            {
                return;
            }
            if (!started)
            {
                started = true;
                Start(f, race);
            }
            for (int player = 0; player < f.PlayerCount; player++)
            {
                Execute(f, race, f.GetPlayerCommand(player));
            }
            EntityRef runner = race.Runners[0];
            if (goTime < 0 && f.Get<StellarCharacter>(runner).Active)
            {
                goTime = RaceSimulation.Seconds(f);
            }
            if (goTime < 0 || over)
            {
                return;
            }
            if (mode == GameModeID.EscapeRoom)
            {
                EscapeRoom(f, runner);
            }
            else if (IsBossFight)
            {
                BossFight(f, runner);
            }
            if (over)
            {
                race.Scripted = false;
            }
        }

        private void Start(Frame f, RaceSimulation race)
        {
            if (IsRace)
            {
                f.Events.CampaignMatchLoadedAndReady();
            }
            else if (mode == GameModeID.EscapeRoom)
            {
                manager = f.Create();
                f.Add(manager, new EscapeRoomGameModeManager { TotalTimerFrames = EscapeRoomSeconds * 60, RemainingTimerFrames = EscapeRoomSeconds * 60 });
                f.Events.EscapeRoomStarted();
            }
            else
            {
                manager = f.Create();
                f.Add(manager, new CampaignBoss());
                bossX = f.Get<Transform2D>(race.Runners[0]).Position.X + BossLead;
                f.Events.BossFightStarted();
                f.Events.SetInitialBossHUDInfo(new HashString(mode == GameModeID.EndlessFrog ? "Frog" : "Falcon"), BossHealth);
                f.Events.ResetBossHealthPointsHUD();
                f.Events.ResetPlayerHealthPointsHUD();
            }
            Debug.Log("[Campaign] " + mode + " started");
        }

        private void Execute(Frame f, RaceSimulation race, DeterministicCommand command)
        {
            switch (command)
            {
                case CommandSetupCampaignRaceLevelInfo setup:
                    Setup(f, race, setup.HasDialogue);
                    break;
                case CommandSetupEscapeRoomCourse setup:
                    Setup(f, race, setup.HasDialogue);
                    break;
                case CommandCampaignDialogueFinished _:
                    Debug.Log("[Campaign] dialogue finished");
                    race.ShowIntro(f);
                    break;
                case CommandCampaignChapterFinished _:
                    Complete(f, race.RaceTime);
                    break;
                case CommandCampaignRestartMatch _:
                    Debug.Log("[Campaign] race lost, restart");
                    if (mode == GameModeID.CampaignLapsRace)
                    {
                        f.Events.RestartLapsRace();
                    }
                    else if (mode == GameModeID.CampaignHazardsRace)
                    {
                        f.Events.RestartHazardsRace();
                    }
                    else
                    {
                        f.Events.RestartCampaignMatch();
                    }
                    break;
            }
        }

        private static void Setup(Frame f, RaceSimulation race, bool hasDialogue)
        {
            if (hasDialogue)
            {
                Debug.Log("[Campaign] dialogue");
                f.Events.PlayCampaignDialogue();
            }
            else
            {
                race.ShowIntro(f);
            }
        }

        private static void Complete(Frame f, FP time)
        {
            f.Events.SaveChapterBestTime(time);
            f.Events.CampaignChapterCompleted();
            Debug.Log("[Campaign] chapter completed in " + time.AsFloat.ToString("0.00") + " s");
        }

        /// <summary>The runner wins the race (the results' winner).</summary>
        private void Win(Frame f, EntityRef runner)
        {
            over = true;
            PlayerStats stats = f.Get<PlayerStats>(runner);
            stats.RoundsWon++;
            f.Set(runner, stats);
            f.Events.NotifyRaceEnd();
        }

        private void EscapeRoom(Frame f, EntityRef runner)
        {
            EscapeRoomGameModeManager timer = f.Get<EscapeRoomGameModeManager>(manager);
            timer.RemainingTimerFrames -= 1;
            f.Set(manager, timer);
            if (f.Get<Transform2D>(runner).Position.X >= EscapeRoomGoal)
            {
                Win(f, runner);
                f.Events.SaveChapterBestTime(RaceSimulation.Seconds(f) - goTime);
                f.Events.EscapeRoomCompleted();
                Debug.Log("[Campaign] escape room completed, " + (timer.RemainingTimerFrames / 60).AsFloat.ToString("0.00") + " s left");
            }
            else if (timer.RemainingTimerFrames <= 0)
            {
                over = true;
                f.Events.RestartEscapeRoomCourse();
                Debug.Log("[Campaign] escape room time is up, restart");
            }
        }

        private void BossFight(Frame f, EntityRef runner)
        {
            bossX += BossSpeed / f.SessionConfig.UpdateFPS;
            Transform2D transform = f.Get<Transform2D>(runner);
            bool ability = (QuantumInput.Of(f, f.Get<StellarCharacter>(runner).PlayerRef).InputFlag & InputFlag.AbilityOne) != 0;
            bool hit = ability && !abilityHeld;
            abilityHeld = ability;
            if (hit)
            {
                bossHealth--;
                f.Events.UpdateBossHealthPointsHUD(bossHealth, true);
                Debug.Log("[Campaign] the boss is hit, health " + bossHealth);
                if (bossHealth == 0)
                {
                    Win(f, runner);
                    f.Events.DisableBossHealthHUD();
                    f.Events.BossFightCompleted();
                    Complete(f, RaceSimulation.Seconds(f) - goTime);
                }
            }
            else if (bossX - transform.Position.X >= RaceSimulation.RoundLead)
            {
                stamina--;
                transform.Position.X = bossX - BossLead;
                f.Set(runner, transform);
                f.Events.UpdatePlayerHealthPointsHUD(runner, stamina, true);
                Debug.Log("[Campaign] the runner fell behind, stamina " + stamina);
                if (stamina == 0)
                {
                    over = true;
                    f.Events.RestartBossFight();
                }
            }
        }
    }
}
