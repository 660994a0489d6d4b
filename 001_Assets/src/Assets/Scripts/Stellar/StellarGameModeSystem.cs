using Quantum;
using UnityEngine;
using UnityEngine.ResourceManagement.AsyncOperations;

    /// <summary>
    /// Holds the game mode of the current match (its Unity side: HUDs and cameras).
    /// </summary>
    public class StellarGameModeSystem : StellarMonoBehaviour
    {
        public HashString CurrentGameModeID { get; private set; }
        public StellarGameMode CurrentGameMode { get; private set; }

        private AsyncOperationHandle<GameObject> currentGameModeHandle;

        public bool IsGameModeActive(HashString gameModeID)
        {
            return CurrentGameMode != null && CurrentGameModeID == gameModeID;
        }

        public void SetupGameMode(HashString gameModeID, StellarGameMode gameMode, AsyncOperationHandle<GameObject> handle)
        {
            ClearGameMode();

            CurrentGameModeID = gameModeID;
            CurrentGameMode = gameMode;
            currentGameModeHandle = handle;

            gameMode.GameModeID = gameModeID;
            gameMode.Init();
        }

        /// <summary>
        /// A game mode without a prefab of its own.
        /// </summary>
        public void CreateSimpleGameModeManager(HashString gameModeID)
        {
            ClearGameMode();

            GameObject gameModeObject = new GameObject("GameMode");
            CurrentGameModeID = gameModeID;
            CurrentGameMode = gameModeObject.AddComponent<StellarGameMode>();
            CurrentGameMode.GameModeID = gameModeID;
            CurrentGameMode.Init();
        }

        public void ReloadGameMode()
        {
            CurrentGameMode.Reload();
        }

        private void ClearGameMode()
        {
            if (CurrentGameMode == null)
            {
                return;
            }

            CurrentGameMode.Clear();

            // The old mode goes at once: its HUD lets go of the UIManager (OnDestroy) before the new mode's HUD takes it.
            GameObject gameModeObject = CurrentGameMode.gameObject;
            if (currentGameModeHandle.IsValid())
            {
                fileLoadingSystem.ReleaseGameObject(currentGameModeHandle.Result);
            }
            DestroyImmediate(gameModeObject);

            CurrentGameMode = null;
            currentGameModeHandle = default;
        }
    }
