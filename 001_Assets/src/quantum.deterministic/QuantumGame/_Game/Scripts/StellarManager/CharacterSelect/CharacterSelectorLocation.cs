// The menu of the character select screen that a selector is on.
public enum CharacterSelectorLocation
{
    Undefined,
    JoinMenu,
    EditMenu,
    RunnerMenu,
    CostumeMenu,
    ControlsMenu,
    CPUDifficulty,
    ReadySelection,
    Ready
}
