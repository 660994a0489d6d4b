public enum CharacterViewerPanelType
{
    GeneralSettings,
    CPUSettings
}
