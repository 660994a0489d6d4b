/*
 * Reacts to platform invitations, including one already pending at Initialize, which shows as a
 * non-empty InvitationLobbyID. An invitation that arrives before the platform is initialized or
 * before a game context exists is only recorded as the PlatformInvitation transition context.
 * Inside a Photon room it leaves the lobby first and handles the invitation again once
 * PlatformLobbyLeave fires. Otherwise it opens the main menu hub in invitation mode, or returns to
 * the main menu from anywhere else.
 */
using UnityEngine;

public class InvitationManager : SRMonoBehaviour
{
	public void Initialize()
	{
		StellarPlatformEvents.InvitationReceived += InvitationReceived;
		if (!string.IsNullOrEmpty(stellarPlatformSystem.InvitationLobbyID))
		{
			InvitationReceived();
		}
	}

	private void InvitationReceived()
	{
		Debug.Log("### InvitationReceived A ");
		if (!stellarPlatformSystem.Initialized || this.dataManager.GameContext == GameContext.None)
		{
			this.dataManager.TransitionContext = TransitionContext.PlatformInvitation;
			return;
		}
		Debug.Log("### InvitationReceived B ");
		if (onlineManager.StellarSystem.IsInPhotonRoom)
		{
			StellarEvents.PlatformLobbyLeave += RetryJoinInvitation;
			// Every OnlineDisconnection handler is dropped before this deliberate leave.
			StellarEvents.OnlineDisconnection = null;
			onlineManager.Coordinator.LeaveLobby(LeavingLobbyMessage.LeavingLobbyMessage);
		}
		else
		{
			Debug.Log("### InvitationReceived C");
			if (this.dataManager.GameContext == GameContext.MainMenu)
			{
				Debug.Log("### InvitationReceived D ");
				uiManager.MainMenu.OnlineConnectMode = OnlineConnectMode.PlatformInvitation;
				uiManager.MainMenu.ChangeScreen("MainMenuHub", "");
			}
			else
			{
				Debug.Log("### InvitationReceived E");
				this.dataManager.TransitionContext = TransitionContext.PlatformInvitation;
				uiManager.GoToMainMenu();
			}
		}
	}

	private void RetryJoinInvitation()
	{
		// Unsubscribing first makes each lobby leave trigger a single retry.
		StellarEvents.PlatformLobbyLeave -= RetryJoinInvitation;
		InvitationReceived();
	}
}
