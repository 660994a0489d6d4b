using System.Collections.Generic;
using Quantum;
using UnityEngine;

[CreateAssetMenu(fileName = "StagesData", menuName = "ScriptableObjects/Stage/StagesData")]
public class StagesData : ScriptableObject
{
    public List<StageData> Stages = new List<StageData>();

    public StageData GetStageData(HashString stageID)
    {
        return GetStageData(stageID.Hash);
    }

    public StageData GetStageData(int stageHash)
    {
        foreach (StageData stage in Stages)
        {
            if (stage.StageID.Hash == stageHash)
                return stage;
        }

        CustomLog.PrintError("No stage data found with ID " + stageHash, "");
        return null;
    }
}
