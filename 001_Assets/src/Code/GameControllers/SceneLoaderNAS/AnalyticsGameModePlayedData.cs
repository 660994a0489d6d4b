using System;

[Serializable]
public class AnalyticsGameModePlayedData
{
    public string Gamemode;
}
