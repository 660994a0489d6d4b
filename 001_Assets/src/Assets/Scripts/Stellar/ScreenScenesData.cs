using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The screen scenes (main menu, transition…) by their path; a screen scene is asked for by its file name.
/// </summary>
public class ScreenScenesData : ScriptableObject
{
    public List<string> ScreenScenePaths = new List<string>();
    public string TransitionScenePath;

    public string GetScenePath(string screenSceneID)
    {
        foreach (string path in ScreenScenePaths)
        {
            if (Path.GetFileNameWithoutExtension(path) == screenSceneID)
                return path;
        }

        CustomLog.PrintError("No screen scene found with ID " + screenSceneID, "");
        return screenSceneID;
    }
}
