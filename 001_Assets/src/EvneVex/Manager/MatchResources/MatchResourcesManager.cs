/*
 * Runs the match loading chain in a fixed order. It spawns the general VFX manager, asks the game
 * mode manager to load and waits for GameModeReady, then asks MatchPreloader to preload and waits
 * for MatchPreloaded, and finally raises MatchResourcesReady. Each step's handler unsubscribes
 * itself, so a later load starts clean.
 */
using Quantum;
using UnityEngine;

public class MatchResourcesManager : MonoBehaviour
{
	[Header("Resources")]
	public GameObject VFXManagerGeneral;

	private bool isGameModeLoaded;

	public delegate void OnMatchResourcesReady();

	public OnMatchResourcesReady MatchResourcesReady;

	public MatchPreloader MatchPreloader;

	private UIManager uiManager => GameManager.Instance.UIManager;

	private GameModeManager gameModeManager => GameManager.Instance.GameModeManager;

	public void LoadMatchResources()
	{
		isGameModeLoaded = false;
		GameObject obj = UnityEngine.Object.Instantiate(VFXManagerGeneral);
		obj.name = "VFXManagerGeneral";
		// Removing before adding keeps exactly one subscription, even if LoadMatchResources runs
		// again before the event fires.
		gameModeManager.GameModeReady -= GameModeReady;
		gameModeManager.GameModeReady += GameModeReady;
		gameModeManager.LoadGameMode();
	}

	private void GameModeReady()
	{
		gameModeManager.GameModeReady -= GameModeReady;
		isGameModeLoaded = true;
		CustomLog.Print("Game Mode Loaded", "loading");
		CheckResourcesLoadFinished();
	}

	private void CheckResourcesLoadFinished()
	{
		if (isGameModeLoaded)
		{
			LoadDebugger.RegisterBreakpoint("Preloding match, all game mode specific objects were loaded");
			MatchPreloader.MatchPreloaded -= MatchPreloaded;
			MatchPreloader.MatchPreloaded += MatchPreloaded;
			MatchPreloader.PreloadMatch();
		}
	}

	public void MatchPreloaded()
	{
		MatchPreloader.MatchPreloaded -= MatchPreloaded;
		CustomLog.Print("Match Preloaded", "loading");
		LoadDebugger.MarkBreackpointEnd("Preloding match");
		MatchResourcesReady?.Invoke();
	}
}
