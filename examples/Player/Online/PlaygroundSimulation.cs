// The playground modes' part that the game's simulation systems play (see Player.Match.RaceSimulation, which runs
// their race: spawn, loading, intro, running, rounds), each a host system beside it that runs while its mode is the
// match's and the runners race:
// - HazardsRaceSimulation: the hazards race's manager (HazardsRaceGameModeManager): a wave of hazards every
//   WaveSeconds, announced WarningSeconds before from one side in turn (HazardsIncoming, which the HUD's warnings show),
//   and landing (HideHazardsIndicators).
// - CollectorsSimulation: the collectors' manager (CollectorsGameModeManager) with the match's remaining time, which the
//   HUD's timer shows; treasures (CollectorTreasure) lie ahead along the stage, a runner that reaches one collects it
//   (OnCollectorScoreUpdate, its HUD's score) and the next one appears further on; when the time is over the runner
//   with the most treasures (the leader of those tied) wins the race.
using System.Collections.Generic;
using System.Linq;
using Photon.Deterministic;
using Player.Match;
using Quantum;
using UnityEngine;

namespace Player.Online
{
    public class HazardsRaceSimulation : MonoBehaviour
    {
        public static readonly HashString[] Hazards = { new HashString("Rocket") };
        public static readonly FP WaveSeconds = 5;
        public static readonly FP WarningSeconds = 3;

        private QuantumGame game;
        private EntityRef manager;
        private int waves;

        private void Awake()
        {
            QuantumCallback.Subscribe<CallbackSimulateFinished>(this, OnSimulateFinished);
        }

        private void OnSimulateFinished(CallbackSimulateFinished callback)
        {
            Frame frame = callback.Frame;
            RaceSimulation race = RaceSimulation.Current;
            if (callback.Game.IsDestroyed || !frame.SimulationConfig.TryGetGameMode(frame, out BaseGameMode mode) || !(mode is HazardsRaceGameMode) || !race.Racing)
            {
                return;
            }
            if (game != callback.Game)
            {
                game = callback.Game;
                waves = 0;
                manager = frame.Create();
                frame.Add(manager, new HazardsRaceGameModeManager { CurrentHazardsTimer = WaveSeconds, HazardsWarningTimer = WarningSeconds, AmountOfHazardsToSpawn = 1 });
            }
            HazardsRaceGameModeManager hazards = frame.Get<HazardsRaceGameModeManager>(manager);
            hazards.CurrentHazardsTimer -= FP._1 / frame.SessionConfig.UpdateFPS;
            HashString hazard = Hazards[waves % Hazards.Length];
            if (!hazards.HazardsWarningActive && hazards.CurrentHazardsTimer <= hazards.HazardsWarningTimer)
            {
                hazards.SpawnDirection = (HazardSpawnDirection)(waves % 3);
                hazards.SpawnDirectionSet = true;
                hazards.HazardsWarningActive = true;
                frame.Events.HazardsIncoming(hazards.SpawnDirection, hazard);
                Debug.Log("[Race] " + hazard.Value + " incoming from " + hazards.SpawnDirection);
            }
            else if (hazards.CurrentHazardsTimer <= 0)
            {
                hazards.HazardsWarningActive = false;
                hazards.SpawnDirectionSet = false;
                hazards.CurrentHazardsTimer = WaveSeconds;
                waves++;
                frame.Events.HideHazardsIndicators();
                Debug.Log("[Race] " + hazard.Value + " landed");
            }
            frame.Set(manager, hazards);
        }
    }

    public class CollectorsSimulation : MonoBehaviour
    {
        public static readonly FP MatchSeconds = 45;

        /// <summary>Distance along the stage between two treasures.</summary>
        public static readonly FP TreasureSpacing = 20;

        /// <summary>Treasures that lie ahead at a time.</summary>
        public const int Treasures = 2;

        private readonly Dictionary<EntityRef, int> scores = new Dictionary<EntityRef, int>();
        private QuantumGame game;
        private EntityRef manager;
        private FP nextTreasure;

        private void Awake()
        {
            QuantumCallback.Subscribe<CallbackSimulateFinished>(this, OnSimulateFinished);
        }

        private void OnSimulateFinished(CallbackSimulateFinished callback)
        {
            Frame frame = callback.Frame;
            RaceSimulation race = RaceSimulation.Current;
            if (callback.Game.IsDestroyed || !frame.SimulationConfig.TryGetGameMode(frame, out BaseGameMode mode) || !(mode is CollectorsGameMode) || race.Runners.Count == 0)
            {
                return;
            }
            if (game != callback.Game)
            {
                game = callback.Game;
                scores.Clear();
                manager = frame.Create();
                frame.Add(manager, new CollectorsGameModeManager { RemainingMatchTime = MatchSeconds });
                nextTreasure = TreasureSpacing;
                for (int i = 0; i < Treasures; i++)
                {
                    SpawnTreasure(frame);
                }
            }
            if (!race.Racing)
            {
                return;
            }
            CollectorsGameModeManager collectors = frame.Get<CollectorsGameModeManager>(manager);
            collectors.RemainingMatchTime = FPMath.Max(collectors.RemainingMatchTime - FP._1 / frame.SessionConfig.UpdateFPS, 0);
            frame.Set(manager, collectors);
            Collect(frame);
            if (collectors.RemainingMatchTime == 0)
            {
                EntityRef winner = race.Runners.OrderByDescending(r => scores.TryGetValue(r, out int score) ? score : 0).ThenBy(r => frame.Get<SpeedRunnersCharacter>(r).Rank).First();
                race.WinRace(frame, winner);
            }
        }

        /// <summary>A runner past a treasure collects it (the first in the runners' order of those past it).</summary>
        private void Collect(Frame frame)
        {
            List<(EntityRef treasure, FP x)> treasures = new List<(EntityRef, FP)>();
            ComponentFilter<CollectorTreasure> filter = frame.Filter<CollectorTreasure>();
            while (filter.Next(out EntityRef treasure, out _))
            {
                treasures.Add((treasure, frame.Get<Transform2D>(treasure).Position.X));
            }
            foreach ((EntityRef treasure, FP x) in treasures)
            {
                EntityRef collector = RaceSimulation.Current.Runners.FirstOrDefault(r => frame.Get<Transform2D>(r).Position.X >= x);
                if (collector != default)
                {
                    frame.Destroy(treasure);
                    scores[collector] = (scores.TryGetValue(collector, out int score) ? score : 0) + 1;
                    frame.Events.OnCollectorScoreUpdate(collector, scores[collector]);
                    Debug.Log("[Collectors] " + frame.Get<StellarCharacter>(collector).Nickname + " collects a treasure: " + scores[collector]);
                    SpawnTreasure(frame);
                }
            }
        }

        private void SpawnTreasure(Frame frame)
        {
            EntityRef treasure = frame.Create();
            frame.Add(treasure, new CollectorTreasure());
            frame.Add(treasure, new Transform2D { Position = new FPVector2(nextTreasure, 1) });
            nextTreasure += TreasureSpacing;
        }
    }
}
