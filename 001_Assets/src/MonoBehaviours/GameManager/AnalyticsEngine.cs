using System.Collections.Generic;
using System.IO;

/// <summary>
/// Keeps the analytics events of the session and appends them, one line each, to a file beside the save data.
/// </summary>
public class AnalyticsEngine
{
    private readonly List<string> pendingEvents = new List<string>();

    public string FilePath { get; set; }

    public void AddEvent(string eventLine)
    {
        pendingEvents.Add(eventLine);
    }

    public void SaveAnalyticsData()
    {
        if (pendingEvents.Count == 0 || string.IsNullOrEmpty(FilePath))
        {
            return;
        }

        Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
        File.AppendAllLines(FilePath, pendingEvents);
        pendingEvents.Clear();
    }
}
