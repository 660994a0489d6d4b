/*
 * Pushes the inspector's match and players into the data system, then prepares them for a test
 * match by filling unset first characters and binding players to active input devices by index.
 */
using Quantum;
using System.Collections.Generic;
using UnityEngine;

public class StellarTestRunner : StellarMonoBehaviour
{
    public MatchData MatchData;
    public List<StellarPlayer> LocalPlayers;
    public bool ControlAllPlayersWithKeyboard;

    public virtual void PrepareMatch()
    {
		dataSystem.MatchData   = MatchData;
		dataSystem.LocalPlayers = LocalPlayers;
		
		dataSystem.MatchData.StageID = MatchData.StageID;
		
		Validations();
    }
    public void Validations()
    {
		foreach (StellarPlayer player in dataSystem.LocalPlayers) {
			// Assumes each player has at least one character entry, since Characters[0] on an
			// empty collection throws.
			if (player.Characters[0].CharacterID == CharacterID.Undefined) {
				player.Characters[0].CharacterID = CharacterID.CharacterBase;
			}
		}

		// Only keep keyboard input
		for (int i = 0; i < inputSystem.InputDevices.Count; i++) {
			if (inputSystem.InputDevices[i].DeviceType == InputDeviceType.Keyboard) {
				inputSystem.AddInputDevice(inputSystem.InputDevices[i], true);
			}
		}

		List<StellarInputDevice> activeDevices = inputSystem.GetActiveInputDevices();
		inputSystem.CleanPlayersInputData();

		// Player i takes active device i. With 3 players and 2 devices, players 0 and 1 get input
		// and player 2 gets none.
		for (int i = 0; i < dataSystem.LocalPlayers.Count; i++) {
			if (activeDevices.Count > i) {
				inputSystem.AddPlayerInputData(dataSystem.LocalPlayers[i].PlayerIndex, activeDevices[i].DeviceIndex);
			}
		}
    }
}
