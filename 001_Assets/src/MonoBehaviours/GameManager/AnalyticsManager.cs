using System;
using Newtonsoft.Json;

/// <summary>
/// Records the game's analytics events (characters played, stages, game modes).
/// </summary>
public class AnalyticsManager : SRMonoBehaviour
{
    public const string AnalyticsFileName = "Analytics.log";

    public AnalyticsEngine AnalyticEngine { get; } = new AnalyticsEngine();

    public void Initialize()
    {
        AnalyticEngine.FilePath = stellarPlatformSystem.GetPersistentDataPath() + "/" + AnalyticsFileName;
    }

    public void SendEvent<T>(AnalyticEvent analyticEvent, T data)
    {
        AnalyticEngine.AddEvent(DateTime.UtcNow.ToString("o") + " " + analyticEvent + " " + JsonConvert.SerializeObject(data));
    }
}
