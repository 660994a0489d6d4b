public enum PlayerLobbyLocation
{
    Undefined,
    CharacterSelect,
    LevelSelect,
    OnMatch,
    OnResults
}
