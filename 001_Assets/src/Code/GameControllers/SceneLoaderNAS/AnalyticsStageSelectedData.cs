using System;

[Serializable]
public class AnalyticsStageSelectedData
{
    public string StageID;
    public string Layout;
}
