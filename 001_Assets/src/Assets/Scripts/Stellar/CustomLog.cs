using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The game's log: messages with a category ("online", "loading", "tournament"…), printed to the Unity log and kept
/// for the session so that SaveFile can write them to the persistent data folder.
/// </summary>
public static class CustomLog
{
    public const string FileName = "CustomLog.txt";

    /// <summary>Put before every message (the online nickname, so two clients' logs can be told apart).</summary>
    public static string UsernamePrefix = "";

    private static readonly StringBuilder sessionLog = new StringBuilder();

    public static void Print(string message, string category = "")
    {
        string line = Format(message, category);
        sessionLog.AppendLine(line);
        Debug.Log(line);
    }

    public static void PrintError(string message, string category = "")
    {
        string line = Format(message, category);
        sessionLog.AppendLine("ERROR " + line);
        Debug.LogError(line);
    }

    /// <summary>Logs the match about to be played: stage, rules and players.</summary>
    public static void PrintCurrentMatch()
    {
        StellarDataSystem dataSystem = StellarManager.Instance.DataSystem;
        StringBuilder text = new StringBuilder("Current match: ");
        text.Append("stage ").Append(dataSystem.MatchData.StageID.Value);
        text.Append(", layout ").Append(dataSystem.MatchData.StageLayout);
        if (dataSystem.MatchData.MatchRules != null)
        {
            text.Append(", game mode ").Append(dataSystem.MatchData.MatchRules.GameMode.Value);
            text.Append(", rounds ").Append(dataSystem.MatchData.MatchRules.RoundsAmount);
        }
        text.Append(", players ").Append(dataSystem.PlayersAmount);
        foreach (StellarPlayer player in dataSystem.LocalPlayers)
        {
            text.Append(", local player ").Append(player.Nickname);
        }
        text.Append(", CPUs ").Append(dataSystem.MatchData.MatchNPC.StartNPC.Count);
        Print(text.ToString(), "loading");
    }

    /// <summary>Logs the players of the running simulation and the online state.</summary>
    public static void PrintCurrentMatchState()
    {
        StellarSimulationSystem simulationSystem = StellarManager.Instance.SimulationSystem;
        StellarOnlineSystem onlineSystem = StellarManager.Instance.OnlineSystem;
        StringBuilder text = new StringBuilder("Current match state: ");
        text.Append("simulation active ").Append(simulationSystem.SimulationActive);
        foreach (PlayerSimulationData player in simulationSystem.CurrentPlayers)
        {
            text.Append(", player ").Append(player.PlayerID).Append(' ').Append(player.Nickname);
            if (player.LocalPlayer)
            {
                text.Append(" (local)");
            }
        }
        text.Append(", online ").Append(onlineSystem.OnlineActive);
        if (onlineSystem.OnlineActive && onlineSystem.RoomData != null)
        {
            text.Append(", room ").Append(onlineSystem.RoomData.Name);
            text.Append(", master client ").Append(onlineSystem.IsMasterClient);
        }
        Print(text.ToString(), "loading");
    }

    /// <summary>Writes the session's log to the persistent data folder.</summary>
    public static void SaveFile()
    {
        string path = Path.Combine(Application.persistentDataPath, FileName);
        File.WriteAllText(path, sessionLog.ToString());
        Debug.Log("Log saved to " + path);
    }

    private static string Format(string message, string category)
    {
        if (string.IsNullOrEmpty(category))
        {
            return UsernamePrefix + message;
        }
        return UsernamePrefix + "[" + category + "] " + message;
    }
}
