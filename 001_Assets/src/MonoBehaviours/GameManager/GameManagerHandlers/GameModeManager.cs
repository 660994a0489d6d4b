/*
 * Chooses and instantiates the prefab for the match's game mode, then raises GameModeReady.
 * LoadGameMode takes the first GameModePrefabs entry that lists the match's game mode ID. If none
 * matches, it uses DefaultGameModePrefab when its key is valid, and otherwise creates a simple
 * manager without a prefab. Instantiation is asynchronous, so GameModeReady can fire after
 * LoadGameMode returns. An already active mode is reloaded instead, and the event fires at once.
 */
using Quantum;
using System;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.SceneManagement;

public class GameModeManager : SRMonoBehaviour
{
    /// <summary>
    /// Attach listeners before calling LoadGameMode, because some paths invoke this synchronously.
    /// </summary>
    public OnGameModeObjectsReady GameModeReady;
    public GameModePrefabReference[] GameModePrefabs = new GameModePrefabReference[0];
    public AssetReferenceGameObject DefaultGameModePrefab;

    public StellarGameModeSystem StellarSystem => StellarManager.Instance.GameModeSystem;

    public void LoadGameMode()
    {
        HashString gameModeID = dataManager.StellarSystem.MatchData.MatchRules.GameMode;

        for (int i = 0; i < GameModePrefabs.Length; i++)
        {
            // The first matching entry wins, so later entries listing the same ID are ignored.
            if (GameModePrefabs[i].IsAssociatedWithGameModeID(gameModeID))
            {
                LoadGameModePrefab(gameModeID, GameModePrefabs[i].GameModePrefab);
                return;
            }
        }

        if (DefaultGameModePrefab != null && DefaultGameModePrefab.RuntimeKeyIsValid())
        {
            LoadGameModePrefab(gameModeID, DefaultGameModePrefab);
        }
        else
        {
            StellarSystem.CreateSimpleGameModeManager(gameModeID);
            GameModeReady?.Invoke();
        }
    }

    private void LoadGameModePrefab(HashString gameModeID, AssetReferenceGameObject gameModePrefab)
    {
        // An already active mode is not instantiated a second time.
        if (!StellarSystem.IsGameModeActive(gameModeID))
        {
            AsyncOperationHandle ASyncOperation = stellarFileLoadingSystem.InstantiateGameObject(gameModePrefab, false);
            ASyncOperation.Completed += (handle) =>
            {
                GameObject gameModeObject = (GameObject)handle.Result;
                // Passes SetupGameMode the new object's StellarGameMode component and the handle
                // converted to a GameObject-typed handle.
                StellarSystem.SetupGameMode(gameModeID, gameModeObject.GetComponent<StellarGameMode>(), handle.Convert<GameObject>());
                GameModeReady?.Invoke();
            };
        }
        else
        {
            StellarSystem.ReloadGameMode();
            GameModeReady?.Invoke();
        }
    }

    public delegate void OnGameModeObjectsReady();
}

[Serializable]
public struct GameModePrefabReference
{
    public HashString[] GameModeIDs;
    public AssetReferenceGameObject GameModePrefab;

    /// <summary>
    /// Linear scan by HashString equality, so an entry with an empty GameModeIDs array never
    /// matches.
    /// </summary>
    public bool IsAssociatedWithGameModeID(HashString gameModeID)
    {
        for (int i = 0; i < GameModeIDs.Length; i++)
        {
            if (GameModeIDs[i] == gameModeID)
            {
                return true;
            }
        }

        return false;
    }
}
