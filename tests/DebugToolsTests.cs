// The debug tools (hierarchy debugger, cheats menu) in a local match.
using System.Linq;
using Player.CharacterViewerTool;
using Quantum;
using Tests;
using Tests.Support;
using UnityEngine;
using Xunit;

public class DebugToolsTests
{
    [Fact]
    public void TheHierarchyDebuggerListsTheStagesLiveObjectsTogglesOneAndOpensAnother()
    {
        MatchTests.StartMatch(GameModeID.LapsRace);
        GameStart.Press("E");
        HierarchyDebugger debugger = Object.FindFirstObjectByType<HierarchyDebugger>();
        HierarchyDebuggerOption[] options = debugger.GetComponentsInChildren<HierarchyDebuggerOption>();
        string[] listed = options.Select(o => o.ElementNameText.text).ToArray();
        Assert.Equal(new[] { "StageLayoutLoader", "HierarchyDebuggerEnabler" }, listed.Take(2));
        Assert.Contains("Player0 - (SpeedRunner) (Runner(Clone))", listed);

        // Tab disables the highlighted object (the first) and enables it again; Enter on the second lists its children.
        GameObject loader = Object.FindFirstObjectByType<StageLayoutLoader>().gameObject;
        GameStart.Press("Tab");
        Assert.False(loader.activeSelf);
        Assert.Equal("Disabled", options[0].StateText.text);
        GameStart.Press("Tab", "Down", "Enter");
        Assert.True(loader.activeSelf);
        Assert.Equal("HierarchyDebugger", options[0].ElementNameText.text);
        Assert.False(options[1].gameObject.activeSelf);

        GameStart.Press("Q");
        Assert.False(debugger.gameObject.activeSelf);
    }

    /// <summary>Dev builds (DEV or SRDEV defined) keep the cheats manager: F2 opens its menu, whose mute toggle silences
    /// every sound; release builds destroy it when it awakes, and F2 does nothing.</summary>
    [Fact]
    public void TheCheatsMenuTogglesACheatInDevBuildsOnly()
    {
        MatchTests.StartMatch(GameModeID.LapsRace);
        CheatsManager cheats = GameManager.Instance.CheatsManager;
        GameStart.Press("F2");
        FMODUnity.RuntimeManager.GetBus("bus:/").getVolume(out float volume);
        if (cheats == null)
        {
            Assert.Empty(Object.FindObjectsByType<CheatsManager>(FindObjectsInactive.Include, FindObjectsSortMode.None));
            Assert.Equal(1f, volume);
            return;
        }
        Assert.True(cheats.Menu.activeSelf);
        Pointer.Act("Menu/MuteAllSFX");
        FMODUnity.RuntimeManager.GetBus("bus:/").getVolume(out volume);
        Assert.Equal(0f, volume);
        GameStart.Press("F2");
        Assert.False(cheats.Menu.activeSelf);
    }
}
