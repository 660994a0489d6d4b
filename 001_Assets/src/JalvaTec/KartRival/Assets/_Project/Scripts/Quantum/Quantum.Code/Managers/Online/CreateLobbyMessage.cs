public enum CreateLobbyMessage
{
	None,
	CreatingLobbyMessage
}
