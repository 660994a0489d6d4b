using UnityEngine;

using Quantum;


/// <summary>This Mono's purpose is to handle the loading of the proper layout for a stage.</summary>
public class StageLayoutLoader : StellarStageLayoutLoader
{
    private SimulationManager simulationManager => GameManager.Instance.SimulationManager;
    private SceneLoader sceneLoader => GameManager.Instance.SceneLoader;

    public override void SetLayoutData()
    {
        string targetLayout = dataSystem.MatchData.StageLayout;
        foreach (StageLayout l in StageData.Layouts)
        {
            if (targetLayout == l.LayoutID)
            {
                LayoutID = l.LayoutID;
                simulationManager.CurrentMapGuid = l.MapDataAsset.Settings.Guid;
                return; // Layout found
            }
        }
        // Layout not found, activate first registered layout
        LayoutID = StageData.Layouts[0].LayoutID;
        simulationManager.CurrentMapGuid = StageData.Layouts[0].MapDataAsset.Settings.Guid;
    }

    private void Update()
    {
        if (NotifySceneLoaded)
        {
            NotifySceneLoaded = false;
            cameraSystem.EnableStageCamera();
            sceneLoader.StageLoaded();
        }
    }
}
