// Prints who is in an online match (nothing is drawn here), from each stage scene: once the match's Quantum game runs
// online, "[online] match: …" with its players (the frame's player data of each slot), then "[online] in the match: …"
// for each player whose runner the game spawned (StellarSimulationSystem.CurrentPlayers).
using System.Collections.Generic;
using Quantum;
using UnityEngine;

namespace Player.Online
{
    public class OnlineMatchLog : StellarMonoBehaviour
    {
        private QuantumGame game;
        private readonly HashSet<string> shown = new HashSet<string>();

        public static void Register()
        {
            foreach (StageData stage in Scenes.Data<StagesData>("StagesData").Stages)
            {
                Scenes.Extend(stage.StageID.Value + "Stage", root => root.AddComponent<OnlineMatchLog>());
            }
        }

        private void LateUpdate()
        {
            QuantumRunner runner = QuantumRunner.Default;
            Frame frame = runner != null && runner.IsRunning ? runner.Game.Frames.Verified : null;
            if (frame == null || !frame.RuntimeConfig.OnlineActive)
            {
                return;
            }
            if (game != runner.Game && frame.GetPlayerData(runner.Game.Session.LocalPlayerCount) != null)
            {
                game = runner.Game;
                shown.Clear();
                string players = "";
                for (int i = 0; i < frame.PlayerCount; i++)
                {
                    if (frame.GetPlayerData(i) != null)
                    {
                        players += (players == "" ? "" : ", ") + "player " + i + (runner.Game.PlayerIsLocal(i) ? " (local)" : "");
                    }
                }
                Debug.Log("[online] match: stage " + frame.RuntimeConfig.StageID + ", " + frame.RuntimeConfig.MatchRules.GameMode + ", " + players);
            }
            foreach (PlayerSimulationData player in simulationSystem.CurrentPlayers)
            {
                if (player.Characters.Count > 0 && shown.Add(player.PlayerID))
                {
                    Debug.Log("[online] in the match: " + player.Nickname + (player.LocalPlayer ? " (local)" : "") + " running " + CharacterID.GetHashString(player.Characters[0].CharacterID).Value);
                }
            }
        }
    }
}
