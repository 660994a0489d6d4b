using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>Times the steps of a level load: each breakpoint runs until it is marked ended (or the next one ends it),
/// and the whole load is printed when tracking finishes.</summary>
public static class LoadDebugger
{
    private class Breakpoint
    {
        public string Name;
        public float StartTime;
        public float EndTime = -1;
    }

    private static readonly List<Breakpoint> breakpoints = new List<Breakpoint>();
    private static bool tracking;
    private static float trackingStartTime;

    public static void StartTracking()
    {
        breakpoints.Clear();
        tracking = true;
        trackingStartTime = Time.realtimeSinceStartup;
    }

    /// <summary>Starts timing a step; with endPrevious the step still open before it ends now.</summary>
    public static void RegisterBreakpoint(string breakpoint, bool endPrevious = false)
    {
        if (!tracking)
            return;

        float now = Time.realtimeSinceStartup;

        if (endPrevious && breakpoints.Count > 0 && breakpoints[breakpoints.Count - 1].EndTime < 0)
            breakpoints[breakpoints.Count - 1].EndTime = now;

        breakpoints.Add(new Breakpoint { Name = breakpoint, StartTime = now });
    }

    public static void MarkBreackpointEnd(string breakpoint)
    {
        if (!tracking)
            return;

        for (int i = breakpoints.Count - 1; i >= 0; i--)
        {
            if (breakpoints[i].EndTime < 0 && breakpoints[i].Name.StartsWith(breakpoint))
            {
                breakpoints[i].EndTime = Time.realtimeSinceStartup;
                return;
            }
        }
    }

    public static void FinishTrackingAndPrintResult()
    {
        if (!tracking)
            return;

        tracking = false;
        float now = Time.realtimeSinceStartup;

        StringBuilder result = new StringBuilder();
        result.AppendLine($"Load finished in {now - trackingStartTime:0.000}s");
        foreach (Breakpoint breakpoint in breakpoints)
        {
            float end = breakpoint.EndTime < 0 ? now : breakpoint.EndTime;
            result.AppendLine($"  {breakpoint.Name}: {end - breakpoint.StartTime:0.000}s");
        }

        Debug.Log(result.ToString());
    }
}
