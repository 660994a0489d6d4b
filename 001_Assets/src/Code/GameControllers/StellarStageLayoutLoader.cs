using UnityEngine;

/// <summary>Base of the stage scene's layout loader: on start it picks the layout of the match
/// (<see cref="SetLayoutData"/>) and raises <see cref="NotifySceneLoaded"/> for the stage's own loader to report.</summary>
public class StellarStageLayoutLoader : StellarMonoBehaviour
{
    public StageData StageData;

    /// <summary>ID of the layout this stage is loaded with.</summary>
    protected string LayoutID;

    /// <summary>Set once the layout is chosen; the derived loader reports the loaded stage and clears it.</summary>
    protected bool NotifySceneLoaded;

    protected virtual void Start()
    {
        SetLayoutData();
        NotifySceneLoaded = true;
    }

    public virtual void SetLayoutData()
    {
        LayoutID = dataSystem.MatchData.StageLayout;
    }
}
