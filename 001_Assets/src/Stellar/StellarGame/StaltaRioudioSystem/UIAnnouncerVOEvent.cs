public enum UIAnnouncerVOEvent
{
    EnterCharacterSelectScreen,
    EnterLevelSelectScreen,
    LevelSelected
}
