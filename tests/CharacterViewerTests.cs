// The character viewer and the debug tools.
using System;
using System.Collections.Generic;
using System.Linq;
using Photon.Deterministic;
using Player.CharacterViewerTool;
using Quantum;
using TMPro;
using UnityEngine;
using Xunit;

public class CharacterViewerTests : IDisposable
{
    public CharacterViewerTests() => EngineHost.Reset();

    public void Dispose() => EngineHost.Reset();

    static CharacterViewerAnimationData Animation(string name) => new CharacterViewerAnimationData { Animation = new HashString(name), State = new HashString(name + "State") };

    static GameObject Child(Transform parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.transform.SetParent(parent, false);
        return go;
    }

    // A playlist editor with its list of slots, as the viewer's playlist panel holds them.
    static CharacterViewerPlaylistEditor NewPlaylist(int slotCount)
    {
        GameObject root = new GameObject("Playlist");
        CharacterViewerPlaylistEditor editor = root.AddComponent<CharacterViewerPlaylistEditor>();
        editor.Warning = Child(root.transform, "Warning");
        editor.PlayList = Child(root.transform, "List").AddComponent<CharacterViewerDragDropList>();
        editor.PlayList.SlotsContainer = Child(editor.PlayList.transform, "Slots");
        for (int i = 0; i < slotCount; i++)
        {
            CharacterViewerDragDropItemSlot slot = Child(editor.PlayList.SlotsContainer.transform, "Slot" + i, typeof(RectTransform)).AddComponent<CharacterViewerDragDropItemSlot>();
            slot.ItemContainer = Child(slot.transform, "Item", typeof(RectTransform)).GetComponent<RectTransform>();
            slot.CanvasGroup = slot.gameObject.AddComponent<CanvasGroup>();
            slot.TopCover = Child(slot.transform, "TopCover");
            slot.TopJoint = Child(slot.transform, "TopJoint");
            slot.BottomCover = Child(slot.transform, "BottomCover");
            slot.BottomJoint = Child(slot.transform, "BottomJoint");
            CharacterViewerPlaylistElement element = slot.ItemContainer.gameObject.AddComponent<CharacterViewerPlaylistElement>();
            element.Animator = element.gameObject.AddComponent<Animator>();
            element.NameText = Child(element.transform, "Name").AddComponent<TextMeshProUGUI>();
            element.IndexText = Child(element.transform, "Index").AddComponent<TextMeshProUGUI>();
            element.LabelInput = Child(element.transform, "Label").AddComponent<TMP_InputField>();
            slot.Item = element;
        }
        EngineHost.Frame();
        return editor;
    }

    static void Show(CharacterViewerDragDropList list, params string[] animations)
    {
        list.PlaylistElements = animations.Select(Animation).ToList();
        list.LoadData();
        list.ShowSlots("");
    }

    // Drags a slot and drops it on a cover (top or bottom half) of another slot of the list.
    static void Drag(CharacterViewerDragDropList list, int from, int onto, bool bottom)
    {
        CharacterViewerDragDropItemSlot target = list.Slots[onto];
        Pointer.Drag(list.Slots[from].gameObject, bottom ? target.BottomCover : target.TopCover);
    }

    static string[] Order(CharacterViewerDragDropList list) => list.PlaylistElements.Select(a => a.AnimationValue).ToArray();

    // Opens the viewer, picks a character (its slot in the character select) and waits until its animations are listed.
    internal static void Open(string characterSlot)
    {
        Player.Program.Start(CharacterViewerScene.Name, Tests.Support.GameStart.NewDataFolder());
        EngineHost.RunFrames(Player.Program.KeyGapFrames);
        Pointer.Act(characterSlot + "/Button");
        Pointer.Act("Confirm");
        EngineHost.RunFrames(2 * Player.Program.KeyGapFrames);
    }

    internal static Frame Frame => QuantumRunner.Default.Game.Frames.Verified;

    internal static EntityRef PlayerCharacter => StellarManager.Instance.SimulationSystem.CurrentPlayers[0].Characters[0].EntityRef;

    internal static string Shown(string text) => Pointer.Find(text).GetComponent<TMP_Text>().text;

    [Fact]
    public void TheViewerOpensOnItsCharactersAndSkinsAndAPickIsWhatItSpawns()
    {
        Player.Program.Start(CharacterViewerScene.Name, Tests.Support.GameStart.NewDataFolder());
        EngineHost.RunFrames(Player.Program.KeyGapFrames);
        Assert.Equal(GameModeID.Training, Frame.RuntimeConfig.MatchRules.GameMode);
        Assert.Equal(new[] { "SpeedRunner", "Unic", "Hothead" }, Texts("Character{0}/Character{0}Name", 3));

        // Unic's skins, the second of them, and confirm: the viewer spawns Unic in that skin for the first player.
        Pointer.Act("Character1/Button");
        Assert.Equal(new[] { "Skin 0", "Skin 1" }, Texts("Skin{0}/Skin{0}Name", 2));
        Pointer.Act("Skin1/Button");
        Pointer.Act("Confirm");
        EngineHost.RunFrames(Player.Program.KeyGapFrames);
        GameEntity spawned = Frame.Get<GameEntity>(PlayerCharacter);
        Assert.Equal(CharacterID.Unic.Hash, spawned.ID);
        Assert.Equal(1, spawned.CostumeIndex);
    }

    [Fact]
    public void AnAnimationPlaysOnTheCharacterAndStepsOneFrameAClickWhilePaused()
    {
        Open("Character0");
        Pointer.Act("Slot1/Item/Button");
        EngineHost.RunFrames(30);
        Pointer.Act("Pause");
        EngineHost.RunFrames(10);
        string paused = Shown("Frames");
        FP time = Frame.Get<CustomAnimator>(PlayerCharacter).HighestWeightClipTime;
        EngineHost.RunFrames(10);
        Assert.Equal(paused, Shown("Frames"));
        Assert.Equal(time, Frame.Get<CustomAnimator>(PlayerCharacter).HighestWeightClipTime);

        // Two steps: the play bar and the character's Run animation advance two frames.
        Pointer.Act("AdvanceFrame");
        EngineHost.RunFrames(5);
        Pointer.Act("AdvanceFrame");
        EngineHost.RunFrames(5);
        int frame = int.Parse(paused.Split(':', '/')[1]);
        Assert.Equal("Frames:" + (frame + 2) + "/90", Shown("Frames"));
        Assert.Equal(time + 2 * Frame.DeltaTime, Frame.Get<CustomAnimator>(PlayerCharacter).HighestWeightClipTime);
        Assert.Equal(1, Frame.Get<CustomAnimator>(PlayerCharacter).HighestWeightClipIndex);
        Assert.Equal("Run", Frame.Get<StateMachine>(PlayerCharacter).CurrentStateName.ToString());

        Pointer.Act("Play");
        EngineHost.RunFrames(90);
        Assert.Equal("Frames:90/90", Shown("Frames"));
    }

    [Fact]
    public void APlaylistReorderedByDragPlaysInItsNewOrder()
    {
        Open("Character0");
        Pointer.Act("EditPlayAll/Deselected");
        Assert.Equal(new[] { "Idle", "Run" }, Texts("Playlist{0}Name", 2));
        Pointer.Act("Drag:PlayList/Slots/Slot0>PlayList/Slots/Slot1/BottomCover");
        Assert.Equal(new[] { "Run", "Idle" }, Texts("Playlist{0}Name", 2));
        Pointer.Act("PlaylistEditor/PlayAll");
        Pointer.Act("AnimationList/PlayAll/Deselected");

        CharacterViewerAnimationList list = UnityEngine.Object.FindAnyObjectByType<CharacterViewerAnimationList>();
        List<string> played = new List<string>();
        Assert.True(EngineHost.RunUntil(() =>
        {
            string name = Shown("AnimationName");
            if (list.RunningPlaylist && name != "" && (played.Count == 0 || played[played.Count - 1] != name))
            {
                played.Add(name);
            }
            return !list.RunningPlaylist;
        }, 900));
        Assert.Equal(new[] { "Run", "Idle" }, played);
    }

    [Fact]
    public void TheInputsRecordedForAnAnimationReachTheCharactersQuantumInput()
    {
        // Unic's saved viewer data holds Run's inputs: AbilityOne held from its frame 10 to its frame 40.
        Open("Character1");
        Pointer.Act("Slot1/Item/Button");
        EngineHost.RunFrames(25);
        Assert.Equal(InputFlag.AbilityOne, Frame.Get<InputBuffer>(PlayerCharacter).CurrentInput);
        EngineHost.RunFrames(30);
        Assert.Equal(InputFlag.None, Frame.Get<InputBuffer>(PlayerCharacter).CurrentInput);
    }

    static string[] Texts(string path, int count) => Enumerable.Range(0, count).Select(i => Pointer.Find(string.Format(path, i)).GetComponent<TMP_Text>().text).ToArray();

    [Fact]
    public void DraggingAPlaylistElementMovesItWithoutCopyingIt()
    {
        CharacterViewerDragDropList list = NewPlaylist(4).PlayList;
        Show(list, "Run", "Jump", "Slide");

        Drag(list, 0, 1, bottom: true);
        Assert.Equal(new[] { "Jump", "Run", "Slide" }, Order(list));

        Drag(list, 2, 0, bottom: false);
        Assert.Equal(new[] { "Slide", "Jump", "Run" }, Order(list));
        Assert.Equal(new[] { "Slide", "Jump", "Run" }, list.Slots.Take(3).Select(s => s.Item.NameText.text));
        Assert.False(list.Slots[3].gameObject.activeSelf);
    }

    [Fact]
    public void TheListFilterShowsOnlyTheNamesThatContainIt()
    {
        CharacterViewerDragDropList list = NewPlaylist(3).PlayList;
        Show(list, "RunFast", "Jump", "runSlow");

        list.ShowSlots("RUN");

        Assert.Equal(new[] { true, false, true }, list.Slots.Select(s => s.gameObject.activeSelf));
    }
}
