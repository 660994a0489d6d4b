// The character viewer's editor panels (CPU, input timeline, position map) and the eight-players switch.
using System;
using System.Linq;
using Photon.Deterministic;
using Player.CharacterViewerTool;
using Quantum;
using Tests.Support;
using UnityEngine;
using Xunit;
using static CharacterViewerTests;

public class CharacterViewerPanelsTests : IDisposable
{
    public CharacterViewerPanelsTests() => EngineHost.Reset();

    public void Dispose()
    {
        QuantumRunner.ShutdownAll();
        EngineHost.Reset();
    }

    static EntityRef CPUCharacter => StellarManager.Instance.SimulationSystem.CurrentPlayers[1].Characters[0].EntityRef;

    static Frame Verified => QuantumRunner.Default.Game.Frames.Verified;

    static string State(EntityRef character) => Verified.Get<StateMachine>(character).CurrentStateName.ToString();

    static void Click(params string[] clicks)
    {
        foreach (string click in clicks)
        {
            Pointer.Act(click);
            EngineHost.RunFrames(Player.Program.KeyGapFrames);
        }
    }

    /// <summary>Runs frames until the play bar shows the animation's frame.</summary>
    static void RunToFrame(int frame) => Assert.True(EngineHost.RunUntil(() => Shown("Frames").StartsWith("Frames:" + frame + "/"), 200));

    // SpeedRunner's Run, edited: the CPU shown, one action (its state picked from the action's dropdown), then played.
    [Fact]
    public void TheCPUPlaysTheStateOfTheActionSetInItsSettings()
    {
        Open("Character0");
        Click("Slot1/Item/Button", "Edit", "PositionTab/Deselected", "CPU/Deselected", "CPUSettings/Add");
        Click("Action0State", "Action0State/Dropdown List/Item 1: Run");
        Assert.Equal("Run", Shown("Action0StateLabel"));
        Assert.Equal("Idle", State(CPUCharacter));

        Pointer.Act("Play");
        RunToFrame(10);
        Assert.Equal("Run", State(CPUCharacter));
        Assert.True(Verified.Get<GameEntity>(CPUCharacter).Visible);
    }

    // A key frame made at frame 20 of the timeline, FaceBottom (AbilityOne) held from it; then deleted.
    [Fact]
    public void AKeyPlacedOnTheTimelineReachesTheCharacterAtItsFrameUntilItsKeyFrameIsDeleted()
    {
        Open("Character0");
        Click("Slot1/Item/Button", "Edit", "InputTab/Deselected", "Drag:Timeline>Frame20");
        Assert.Equal("20", Shown("FrameDisplay"));
        Click("CreateKeyFrame", "FaceBottom/Deselected");

        Pointer.Act("Play");
        RunToFrame(19);
        Assert.Equal(InputFlag.None, Verified.Get<InputBuffer>(PlayerCharacter).CurrentInput);
        RunToFrame(22);
        Assert.Equal(InputFlag.AbilityOne, Verified.Get<InputBuffer>(PlayerCharacter).CurrentInput);

        EngineHost.RunFrames(100);
        Click("Drag:Timeline>Frame20", "DeleteKeyFrame");
        Pointer.Act("Play");
        RunToFrame(30);
        Assert.Equal(InputFlag.None, Verified.Get<InputBuffer>(PlayerCharacter).CurrentInput);
    }

    // Two general extra settings at frame 0; the first's start frame raised to 1 sorts it after the other, and each
    // element shows the setting now at its place (the first the other's frame 0, the second frame 1).
    [Fact]
    public void AnExtraSettingMovedByItsStartFrameIsShownInItsNewPlace()
    {
        Open("Character0");
        Click("Slot0/Item/Button", "Edit", "GeneralExtras(Clone)/Add", "GeneralExtras(Clone)/Add", "Setting0/StartFrame/Increase");
        string StartFrame(int element) => Pointer.Find("GeneralExtras(Clone)/Settings/Setting" + element + "/StartFrame/Value").GetComponent<TMPro.TMP_InputField>().text;
        Assert.Equal(("0", "1"), (StartFrame(0), StartFrame(1)));
    }

    // The map is 200 by 100 for a world 40 by 20; the icon (20 square) stays its half inside the view: dropped on the
    // view's top left corner (-100, 50), it stops at (-90, 40), which is (-18, 8) in the world.
    [Fact]
    public void TheCharacterDraggedOnThePositionMapIsPlacedWhereItWasDropped()
    {
        Open("Character0");
        Click("Edit", "PositionTab/Deselected", "Drag:PositionMap/CharacterIcon>ViewTopLeft");
        Assert.Equal(("-18.000", "8.000"), (Shown("XCoordinate"), Shown("YCoordinate")));

        Click("Play");
        Assert.Equal(new FPVector2(-18, 8), Verified.Get<Transform2D>(PlayerCharacter).Position);
    }

    // In the local character select of a dev build, P (R3) switches eight players on and off; on, a player and a CPU
    // ready start a race of the player and seven CPUs.
    [Fact]
    public void TheEightPlayersSwitchStartsARaceOfEightRunners()
    {
        GameStart.ToMainMenu();
        GameStart.Press("Enter", "Enter", "E", "Enter", "Right", "Enter", "P", "P");
        TMPro.TMP_Text status = UnityEngine.Object.FindAnyObjectByType<LocalPlay8CharactersDebug>().StatusLabel;
        Assert.Equal("8 Players Enforced: False", status.text);
        GameStart.Press("P", "Enter", "Right", "Enter", "Down", "Down", "Enter", "Enter", "Space", "Right", "Enter");
        Assert.Equal("8 Players Enforced: True", status.text);

        Assert.True(EngineHost.RunUntil(() => Player.Match.RaceSimulation.Current.Runners.Count > 0, 1200));
        Assert.Equal(8, Player.Match.RaceSimulation.Current.Runners.Count);
        Assert.Single(StellarManager.Instance.DataSystem.LocalPlayers);
        Assert.Equal(7, StellarManager.Instance.DataSystem.MatchData.MatchNPC.StartNPC.Count);
    }
}
