// The part of a local race that the game's simulation systems play (the first commit holds none of them, and the
// Quantum stand-in runs none): what the client sends and shows is the game's own code, the entities and events it
// reacts to come from here, raised through the frame's event API as the engine raises the systems' events. Each tick
// (after the frame's update, so the events reach the client on the next tick) it spawns the runners of the match data,
// answers their loading, starts the race after the intro, moves the runners, ranks them, frames them for the camera,
// counts their laps (a jump dust and sound at each lap) and ends the rounds (in a race: the runner that leaves the
// others behind wins the round; in a laps race: the first to finish its laps; a collectors race's own part ends it)
// and the match.
// Scripted false leaves the frame to the caller (a test that raises its own events).
using System.Collections.Generic;
using Photon.Deterministic;
using Quantum;
using UnityEngine;

namespace Player.Match
{
    public class RaceSimulation : MonoBehaviour
    {
        public const string JumpSFX = "event:/SFX/Jump";
        public const string JumpVFX = "JumpDust";

        /// <summary>Length of a lap, in units along the stage.</summary>
        public static readonly FP LapLength = 30;

        /// <summary>In a race (not a laps race), the lead over every other runner that wins the round (the others fall
        /// behind the screen's edge).</summary>
        public static readonly FP RoundLead = 8;

        public bool Scripted = true;

        /// <summary>Set by a mode's part that shows the intro itself (a campaign chapter's, after its dialogue): the
        /// loading's end leaves the intro to ShowIntro. Each game starts without it.</summary>
        public bool HoldIntro;

        /// <summary>The runners' entities, in spawn order.</summary>
        public List<EntityRef> Runners { get; } = new List<EntityRef>();

        private readonly HashSet<EntityRef> loaded = new HashSet<EntityRef>();
        private EntityRef cameraManager;
        private QuantumGame game;
        private bool loadingFinished;
        private FP introStart = -1;
        private FP firstStart = -1;
        private FP raceStart = -1;
        private FP roundEndTime = -1;
        private FP finishTime = -1;
        private bool matchFinished;

        /// <summary>Whether the client has loaded the runners (the intro shown).</summary>
        public bool LoadingFinished => loadingFinished;

        /// <summary>Seconds from the first go to the race's end.</summary>
        public FP RaceTime => finishTime - firstStart;

        public static RaceSimulation Current => GameManager.Instance.Stellar.SimulationSystem.GetComponent<RaceSimulation>();

        /// <summary>The runners run: the race started, no round or race end being shown (a mode's own part runs meanwhile).</summary>
        public bool Racing => Scripted && raceStart >= 0 && roundEndTime < 0 && finishTime < 0;

        private void Awake()
        {
            QuantumCallback.Subscribe<CallbackGameStarted>(this, OnGameStarted);
            QuantumCallback.Subscribe<CallbackSimulateFinished>(this, OnSimulateFinished);
        }

        private void OnGameStarted(CallbackGameStarted callback)
        {
            game = callback.Game;
            Runners.Clear();
            loaded.Clear();
            loadingFinished = false;
            introStart = -1;
            firstStart = -1;
            raceStart = -1;
            roundEndTime = -1;
            finishTime = -1;
            matchFinished = false;
            Scripted = true;
            HoldIntro = false;
        }

        private void OnSimulateFinished(CallbackSimulateFinished callback)
        {
            if (callback.Game != game || game.IsDestroyed)
            {
                return;
            }
            Frame frame = callback.Frame;
            if (Runners.Count == 0)
            {
                SpawnRunners(frame);
            }
            if (!Scripted)
            {
                return;
            }
            if (!loadingFinished)
            {
                AnswerLoading(frame);
                return;
            }
            FP now = Seconds(frame);
            if (raceStart < 0)
            {
                if (introStart >= 0 && now >= introStart + frame.RuntimeConfig.IntroAnimationDuration)
                {
                    StartRace(frame);
                }
                return;
            }
            if (roundEndTime >= 0)
            {
                if (now >= roundEndTime + 3)
                {
                    ResetRound(frame);
                }
            }
            else if (finishTime < 0)
            {
                Run(frame);
            }
            else if (!matchFinished && now >= finishTime + 2)
            {
                matchFinished = true;
                Debug.Log("[Race] match finished");
                frame.Events.NotifyMatchFinished();
            }
        }

        /// <summary>Creates the runners of the match data: each local player's, then the CPUs.</summary>
        public void SpawnRunners(Frame frame)
        {
            StellarDataSystem data = StellarManager.Instance.DataSystem;
            int spawnOrder = 0;
            foreach (StellarPlayer player in data.LocalPlayers)
            {
                if (!player.IsSpectator)
                {
                    foreach (CharacterSpawnData character in player.Characters)
                    {
                        Spawn(frame, character, player.PlayerIndex, "Player" + player.PlayerIndex, player.Nickname, spawnOrder++);
                    }
                }
            }
            foreach (CharacterSpawnData npc in data.MatchData.MatchNPC.StartNPC)
            {
                EntityRef entity = Spawn(frame, npc, PlayerRef.None, "CPU" + spawnOrder, string.IsNullOrEmpty(npc.Nickname) ? "CPU " + spawnOrder : npc.Nickname, spawnOrder++);
                frame.Add(entity, new StellarNPC { Entity = entity, Active = true });
                frame.Add(entity, new SpeedRunnersNPC { Entity = entity });
            }
            cameraManager = frame.Create();
            frame.Add(cameraManager, new Quantum.CameraManager { CameraManagerData = new AssetRefCameraManagerData { Id = new AssetGuid(21) } });
            FrameRunners(frame);
            Debug.Log("[Race] spawned " + Runners.Count + " runners");
        }

        private EntityRef Spawn(Frame frame, CharacterSpawnData character, PlayerRef player, string playerID, string nickname, int spawnOrder)
        {
            EntityRef entity = frame.Create();
            frame.Add(entity, new Transform2D { Position = SpawnPoint(spawnOrder) });
            frame.Add(entity, new View { Current = new AssetRefEntityView { Id = RunnerView.Asset } });
            frame.Add(entity, new GameEntity { Entity = entity, Visible = true, FacingDirection = 1, Scale = 1, CostumeIndex = character.Costume, ID = character.CharacterID.Hash });
            frame.Add(entity, new StellarCharacter { Entity = entity, CharacterID = character.CharacterID.Hash, PlayerRef = player, PlayerID = playerID, Nickname = nickname, SpawnOrder = spawnOrder, StartDisabled = true });
            frame.Add(entity, new SpeedRunnersCharacter { Entity = entity, Alive = true, Rank = spawnOrder + 1 });
            frame.Add(entity, new PlayerStats { Entity = entity, IsNPC = !player.IsValid });
            EntityRef manager = frame.Create();
            frame.Add(manager, new PlayerManager { PlayerRef = player, PlayerID = playerID });
            Runners.Add(entity);
            return entity;
        }

        /// <summary>Answers each runner whose view is up (its CommandNotifyCharacterLoaded); once the client has them
        /// all (its CommandFinishCharacterLoading), ends the loading and shows the intro.</summary>
        private void AnswerLoading(Frame frame)
        {
            EntityViewUpdater views = StellarManager.Instance.SimulationSystem.EntityViewUpdater;
            foreach (EntityRef runner in Runners)
            {
                if (!loaded.Contains(runner) && views.GetView(runner) != null)
                {
                    loaded.Add(runner);
                    frame.Events.OnCharacterLoaded(runner);
                }
            }
            if (loaded.Count == Runners.Count && !StellarManager.Instance.SimulationSystem.LoadingCharacters)
            {
                FinishLoading(frame);
            }
        }

        public void FinishLoading(Frame frame)
        {
            loadingFinished = true;
            frame.Events.OnLoadingFinished();
            if (!HoldIntro)
            {
                ShowIntro(frame);
            }
        }

        public void ShowIntro(Frame frame)
        {
            frame.Events.ShowIntroAnimation();
            frame.Events.ShowCountdownBannerAnimation();
            frame.Events.MatchStarted();
            frame.Events.PlayStageMusic();
            introStart = Seconds(frame);
            Debug.Log("[Race] loading finished, intro");
        }

        public void StartRace(Frame frame)
        {
            raceStart = firstStart = Seconds(frame);
            foreach (EntityRef runner in Runners)
            {
                StellarCharacter character = frame.Get<StellarCharacter>(runner);
                character.Active = true;
                frame.Set(runner, character);
                frame.Events.OnCharacterActivation(runner);
            }
            frame.Events.CountdownFinished();
            frame.Events.OnPlayersInputEnabled();
            frame.Events.RoundStart();
            Debug.Log("[Race] go");
        }

        /// <summary>A tick of the race: the runners run (each one spawned further back and a little faster than the one
        /// before, so that they overtake; a player's runner faster still, while its stick points ahead, than the last one
        /// spawned), are ranked by distance and framed by the camera; a runner past a lap's end finishes it.</summary>
        private void Run(Frame frame)
        {
            FP delta = FP._1 / frame.SessionConfig.UpdateFPS;
            for (int i = 0; i < Runners.Count; i++)
            {
                EntityRef runner = Runners[i];
                Transform2D transform = frame.Get<Transform2D>(runner);
                FP speed = 10 + 2 * i;
                PlayerRef player = frame.Get<StellarCharacter>(runner).PlayerRef;
                if (player.IsValid)
                {
                    // The stick as the input device gives it: -127 to 127 (StellarInputDevice.GetAnalogInput)
                    speed += FPMath.Max(6, 2 * Runners.Count + 2) * FPMath.Max(QuantumInput.Of(frame, player).LeftStickX, 0) / 127;
                }
                transform.Position.X += speed * delta;
                frame.Set(runner, transform);
                SpeedRunnersCharacter character = frame.Get<SpeedRunnersCharacter>(runner);
                character.DistanceTraveled = transform.Position.X;
                frame.Set(runner, character);
                if (transform.Position.X >= LapLength * (character.Laps + 1))
                {
                    FinishLap(frame, runner, Seconds(frame) - raceStart);
                }
            }
            RankRunners(frame);
            FrameRunners(frame);
            if (finishTime < 0 && frame.SimulationConfig.TryGetGameMode(frame, out BaseGameMode mode) && LapsToFinish(mode) == 0 && !(mode is CollectorsGameMode))
            {
                CheckRoundEnd(frame);
            }
        }

        /// <summary>In a race, a runner far enough ahead of all the others wins the round: the others are knocked out;
        /// the winner of as many rounds as the match has wins the race.</summary>
        private void CheckRoundEnd(Frame frame)
        {
            EntityRef leader = Runners.Find(r => frame.Get<SpeedRunnersCharacter>(r).Rank == 1);
            FP leaderX = frame.Get<Transform2D>(leader).Position.X;
            if (Runners.Count < 2 || Runners.Exists(r => r != leader && leaderX - frame.Get<Transform2D>(r).Position.X < RoundLead))
            {
                return;
            }
            foreach (EntityRef runner in Runners)
            {
                if (runner != leader)
                {
                    SpeedRunnersCharacter character = frame.Get<SpeedRunnersCharacter>(runner);
                    character.Alive = false;
                    frame.Set(runner, character);
                    frame.Events.OnCharacterKnockOut(runner);
                    frame.Events.CharacterKnockout(runner, frame.Get<Transform2D>(runner).Position, true);
                }
            }
            PlayerStats stats = frame.Get<PlayerStats>(leader);
            stats.RoundsWon++;
            frame.Set(leader, stats);
            frame.Events.ShowRaceRoundEndMessage(leader, stats.RoundsWon);
            string nickname = frame.Get<StellarCharacter>(leader).Nickname;
            if (stats.RoundsWon >= frame.RuntimeConfig.MatchRules.RoundsAmount)
            {
                finishTime = Seconds(frame);
                frame.Events.NotifyRaceEnd();
                Debug.Log("[Race] " + nickname + " wins the race");
            }
            else
            {
                roundEndTime = Seconds(frame);
                Debug.Log("[Race] " + nickname + " wins round " + stats.RoundsWon);
            }
        }

        /// <summary>Puts the runners back at their spawn points for the next round.</summary>
        private void ResetRound(Frame frame)
        {
            roundEndTime = -1;
            for (int i = 0; i < Runners.Count; i++)
            {
                frame.Set(Runners[i], new Transform2D { Position = SpawnPoint(i) });
                SpeedRunnersCharacter character = frame.Get<SpeedRunnersCharacter>(Runners[i]);
                character.Alive = true;
                character.Laps = 0;
                character.DistanceTraveled = 0;
                frame.Set(Runners[i], character);
            }
            raceStart = Seconds(frame);
            frame.Events.OnResetRaceRound();
            frame.Events.RoundStart();
            Debug.Log("[Race] next round");
        }

        public void FinishLap(Frame frame, EntityRef runner, FP lapTime)
        {
            SpeedRunnersCharacter character = frame.Get<SpeedRunnersCharacter>(runner);
            character.Laps++;
            frame.Set(runner, character);
            string nickname = frame.Get<StellarCharacter>(runner).Nickname;
            frame.Events.OnLapFinished(runner, lapTime);
            frame.Events.PlayVFX(runner, new HashString(JumpVFX).Hash, default);
            frame.Events.PlaySFX(new QString64(JumpSFX), frame.Get<Transform2D>(runner).Position, 0, false, runner);
            Debug.Log("[Race] " + nickname + " finished lap " + character.Laps);
            if (finishTime < 0 && frame.SimulationConfig.TryGetGameMode(frame, out BaseGameMode mode) && LapsToFinish(mode) > 0 && character.Laps >= LapsToFinish(mode))
            {
                WinRace(frame, runner);
            }
        }

        /// <summary>The runner wins the race with the round it finishes: the race ends, and the match two seconds later.</summary>
        public void WinRace(Frame frame, EntityRef runner)
        {
            finishTime = Seconds(frame);
            PlayerStats stats = frame.Get<PlayerStats>(runner);
            stats.RoundsWon++;
            frame.Set(runner, stats);
            frame.Events.ShowRaceRoundEndMessage(runner, stats.RoundsWon);
            frame.Events.NotifyRaceEnd();
            Debug.Log("[Race] " + frame.Get<StellarCharacter>(runner).Nickname + " wins the race");
        }

        /// <summary>Ranks the runners by laps, then by distance (1 is the leader).</summary>
        public void RankRunners(Frame frame)
        {
            List<EntityRef> order = new List<EntityRef>(Runners);
            order.Sort((a, b) =>
            {
                SpeedRunnersCharacter ca = frame.Get<SpeedRunnersCharacter>(a);
                SpeedRunnersCharacter cb = frame.Get<SpeedRunnersCharacter>(b);
                return ca.Laps != cb.Laps ? cb.Laps.CompareTo(ca.Laps) : cb.DistanceTraveled.CompareTo(ca.DistanceTraveled);
            });
            for (int i = 0; i < order.Count; i++)
            {
                SpeedRunnersCharacter character = frame.Get<SpeedRunnersCharacter>(order[i]);
                character.Rank = i + 1;
                frame.Set(order[i], character);
            }
        }

        /// <summary>Sets the camera manager's rectangle around the runners, with a margin, as wide as the screen's 16:9.</summary>
        public void FrameRunners(Frame frame)
        {
            FPVector2 min = new FPVector2(FP.UseableMax, FP.UseableMax);
            FPVector2 max = new FPVector2(FP.UseableMin, FP.UseableMin);
            foreach (EntityRef runner in Runners)
            {
                FPVector2 position = frame.Get<Transform2D>(runner).Position;
                min = FPVector2.Min(min, position);
                max = FPVector2.Max(max, position);
            }
            FPVector2 center = (min + max) / 2;
            FP halfWidth = (max.X - min.X) / 2 + 4;
            FP halfHeight = FPMath.Max((max.Y - min.Y) / 2 + 4, halfWidth * 9 / 16);
            Quantum.CameraManager camera = frame.Get<Quantum.CameraManager>(cameraManager);
            camera.CameraRect = new SimpleAABB(new FPVector2(center.X - halfWidth, center.Y + halfHeight), new FPVector2(center.X + halfWidth, center.Y - halfHeight));
            frame.Set(cameraManager, camera);
        }

        /// <summary>Where a runner starts: each one a little behind and above the one spawned before.</summary>
        private static FPVector2 SpawnPoint(int spawnOrder) => new FPVector2(-4 * spawnOrder, 2 * spawnOrder);

        /// <summary>The laps that finish a laps race (a campaign's too); 0 in other modes.</summary>
        private static int LapsToFinish(BaseGameMode mode) => mode is LapsRaceGameMode laps ? laps.LapsToFinish : mode is CampaignLapsRaceGameMode campaignLaps ? campaignLaps.LapsToFinish : 0;

        public static FP Seconds(Frame frame) => (FP)frame.Number / frame.SessionConfig.UpdateFPS;
    }
}
