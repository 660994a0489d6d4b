/*
 * On start, unloads match audio banks when returning to the main menu, frees unused assets and
 * memory, then notifies the scene loader.
 */
using UnityEngine;
using Photon.Deterministic;

public class TransitionScene : SRMonoBehaviour
{
    private void Start()
    {
        if (stellarManager.LoadingState == LoadingState.LoadingMainMenu)
        {
            audioManager.AudioMatchEvents.UnloadMatchBanks();
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        sceneLoader.TransitionSceneLoaded();
    }
}
