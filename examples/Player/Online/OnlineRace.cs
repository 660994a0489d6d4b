// The race's part for the other players of an online match: RaceSimulation (Player.Match) spawns the runners of this
// client's players (from its match data) and CPUs; each other player whose data the Quantum game got for its slot gets
// its runner too, from what this client knows of that player: its room properties (runner, costume) and nickname.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Player.Match;
using Quantum;
using UnityEngine;

namespace Player.Online
{
    public class OnlineRace : MonoBehaviour
    {
        private static readonly MethodInfo spawn = typeof(RaceSimulation).GetMethod("Spawn", BindingFlags.NonPublic | BindingFlags.Instance);
        private readonly HashSet<int> spawned = new HashSet<int>();
        private QuantumGame game;

        public static void Register()
        {
            Scenes.Extend(Scenes.GameManagerPrefab, root => root.GetComponentInChildren<StellarSimulationSystem>(true).With<OnlineRace>());
        }

        private void Awake()
        {
            QuantumCallback.Subscribe<CallbackSimulateFinished>(this, OnSimulateFinished);
        }

        private void OnSimulateFinished(CallbackSimulateFinished callback)
        {
            Frame frame = callback.Frame;
            RaceSimulation race = RaceSimulation.Current;
            if (!frame.RuntimeConfig.OnlineActive || race == null || race.Runners.Count == 0)
            {
                return;
            }
            if (game != callback.Game)
            {
                game = callback.Game;
                spawned.Clear();
            }
            OnlineManager online = GameManager.Instance.OnlineManager;
            List<Photon.Realtime.Player> others = online.GetPlayersList(true).Where(p => !p.IsLocal).OrderBy(p => p.ActorNumber).ToList();
            int other = 0;
            for (int player = 0; player < frame.PlayerCount && other < others.Count; player++)
            {
                if (callback.Game.PlayerIsLocal(player))
                {
                    continue;
                }
                Photon.Realtime.Player remote = others[other++];
                if (frame.GetPlayerData(player) != null && spawned.Add(player))
                {
                    CharacterSpawnData data = new CharacterSpawnData { CharacterID = CharacterID.GetHashString(online.Properties.GetPlayerCharacter(remote)), Costume = online.Properties.GetPlayerCharacterCostume(remote) };
                    spawn.Invoke(race, new object[] { frame, data, (PlayerRef)player, "Player" + player, remote.NickName, race.Runners.Count });
                }
            }
        }
    }
}
