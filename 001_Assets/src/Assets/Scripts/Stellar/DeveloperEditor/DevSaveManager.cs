/*
 * Persists developer-editor state as JSON in a file outside the Assets folder. LoadDevSave reads
 * it through the generic Load and falls back to GetDefaultDeveloperSave when the file is missing
 * or has Version 0. SaveDevSave writes through the generic Save, which creates the folder first.
 */
using System.Collections.Generic;
using System.IO;

using UnityEngine;
using Quantum;

public static class DevSaveManager
{
	[System.Serializable]
	public struct DeveloperSave
	{
		/// <summary>
		/// 0 means the field was absent or the struct came back empty, and LoadDevSave then
		/// substitutes the defaults.
		/// </summary>
		public int Version;
		
		public int ActiveHubTab;
		
		public List<StellarPlayer> LocalPlayers;
		public MatchData           MatchData;
	}

	/// <summary>
	/// Resolves to Dev/DeveloperSave.dev, one level above Application.dataPath.
	/// </summary>
	private static string devSavePath = Path.Combine(Application.dataPath, "..", "Dev/DeveloperSave.dev");
	private static int currentVersion = 1;
	
	public static void SaveDevSave(DeveloperSave data)
	{
		Save(data, devSavePath);
	}
	
	public static DeveloperSave LoadDevSave()
	{
		if (!File.Exists(devSavePath))
		{
			return GetDefaultDeveloperSave();
		}

		DeveloperSave save = Load<DeveloperSave>(devSavePath);

		if (save.Version == 0)
			return GetDefaultDeveloperSave();
		
		return save;
	}
	
	#region Save Core Functions
	public static void Save<T>(T data, string path) where T : struct
	{
		string directoryPath = Path.GetDirectoryName(path);
	
		if (!Directory.Exists(directoryPath))
		{
			Directory.CreateDirectory(directoryPath);
		}
	
		string json = JsonUtility.ToJson(data);

		File.WriteAllText(path, json);
	}
	
	public static T Load<T>(string path) where T : struct
	{
		if (!File.Exists(path))
		{
			Debug.LogWarning($"Save file not found.");
			// Returns a zeroed struct, so a DeveloperSave from here has Version 0 and null
			// references.
			return new T();
		}

		string json = File.ReadAllText(path);
		return JsonUtility.FromJson<T>(json);
	}
	#endregion
	
	/// <summary>
	/// Builds a Testing-mode match on the Standard layout with one local player holding
	/// CharacterBase, stamped with currentVersion so it passes the Version check.
	/// </summary>
	public static DeveloperSave GetDefaultDeveloperSave()
	{
		DeveloperSave data = new DeveloperSave();
		data.Version = currentVersion;

		data.MatchData                       = new MatchData() ;
		data.MatchData.StageLayout           = "Standard";
		data.MatchData.MatchRules            = new MatchRules();
		data.MatchData.MatchRules.GameMode   = GameModeID.Testing;
		data.LocalPlayers                    = new List<StellarPlayer>();
		
		StellarPlayer player = new StellarPlayer();
		player.AddCharacter(CharacterID.CharacterBase);
		data.LocalPlayers.Add(player);
		
		return data;
	}
}
