public enum LeavingLobbyMessage
{
	None,
	LeavingLobbyMessage
}
