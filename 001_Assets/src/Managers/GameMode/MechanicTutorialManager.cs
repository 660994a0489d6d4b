/*
 * Drives an advanced mechanic tutorial that is split into sections, with the current one given by
 * CurrentSectionIndex. When the simulation reports that the tutorial started, it sends the current
 * index back as a setup command. A restart event or LoadNextSection reloads the level with that
 * section's layout through the scene loader. After the last section it records the completion in
 * the save data, grants the tutorial rewards once, checks the achievement for finishing every
 * advanced tutorial, and returns to the main menu.
 */
using System.Collections.Generic;
using Photon.Realtime;
using Quantum;
using UnityEngine;

public class MechanicTutorialManager : SpeedRunnersGameModeManager
{
	public int CurrentSectionIndex { get; set; }

	private SaveManager saveManager => GameManager.Instance.SaveManager;

	private DataManager dataManager => GameManager.Instance.DataManager;

	private UIManager uiManager => GameManager.Instance.UIManager;

	private SceneLoader sceneLoadManager => GameManager.Instance.SceneLoader;

	private AchievementsManager achievementsManager => GameManager.Instance.AchievementsManager;

	public override void Init()
	{
		base.Init();
		QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, Quantum.EventBase>.Subscribe<EventMechanicTutorialStarted>(this, OnMechanicTutorialStarted);
		QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, Quantum.EventBase>.Subscribe<EventRestartTutorialSection>(this, OnRestartTutorialSection);
		audioManager.MuteAnnouncer();
	}

	private void OnMechanicTutorialStarted(EventMechanicTutorialStarted callback)
	{
		// The simulation learns which section to build only from this command, so
		// CurrentSectionIndex has to hold the wanted section before the started event arrives.
		CommandSetupMechanicTutorialSection data = new CommandSetupMechanicTutorialSection();
		data.SectionIndex = CurrentSectionIndex;
		simulationSystem.SendCommand(data);
	}

	private void OnRestartTutorialSection(EventRestartTutorialSection callback)
	{
		LoadCurrentSection();
	}

	public void LoadCurrentSection()
	{
		Frame frame = Quantum.QuantumRunner.Default.Game.Frames.Verified;
		if (frame.SimulationConfig.TryGetGameMode(frame, out var output))
		{
			MechanicTutorialGameMode mechanicTutorialGameMode = (MechanicTutorialGameMode)output;
			// An out-of-range index is only logged, and no level is loaded.
			if (CurrentSectionIndex < mechanicTutorialGameMode.Sections.Length)
			{
				MechanicTutorialSection mechanicTutorialSection = mechanicTutorialGameMode.Sections[CurrentSectionIndex];
				List<StellarPlayer> players = StellarPlayer.GetOnePlayerList(CharacterID.SpeedRunner);
				List<CharacterSpawnData> charactersSpawnData = new List<CharacterSpawnData>();
				sceneLoadManager.LoadLevel(players, charactersSpawnData, mechanicTutorialGameMode.LevelToLoad, mechanicTutorialSection.LayoutToLoad, gameModeSystem.CurrentGameModeID);
			}
			else
			{
				Debug.LogError("Mechanic Tutorial Error: The specified tutorial section is out or range");
			}
		}
	}

	public void LoadNextSection()
	{
		Frame frame = Quantum.QuantumRunner.Default.Game.Frames.Verified;
		if (frame.SimulationConfig.TryGetGameMode(frame, out var output))
		{
			MechanicTutorialGameMode mechanicTutorialGameMode = (MechanicTutorialGameMode)output;
			// With three sections, index 0 or 1 advances and loads the next one, while at index 2
			// (the last) the tutorial counts as completed.
			if (CurrentSectionIndex < mechanicTutorialGameMode.Sections.Length - 1)
			{
				CurrentSectionIndex++;
				LoadCurrentSection();
			}
			else
			{
				OnMechanicTutorialCompleted();
			}
		}
	}

	public void OnMechanicTutorialCompleted()
	{
		// Rewards and saving happen only the first time this game mode is completed; later
		// completions just return to the menu.
		if (saveManager.Data.CompletedAdvancedTutorials.IndexOf(gameModeSystem.CurrentGameModeID) == -1)
		{
			saveManager.Data.CompletedAdvancedTutorials.Add(gameModeSystem.CurrentGameModeID);
			foreach (TutorialEventData tutorialEventsDatum in dataManager.ProgressionManager.ProgressionData.TutorialEventsData)
			{
				if (tutorialEventsDatum.gameModeID != gameModeSystem.CurrentGameModeID)
				{
					continue;
				}
				dataManager.ProgressionManager.TutorialRewards = true;
				foreach (Unlockable unlockablesDatum in tutorialEventsDatum.UnlockablesData)
				{
					// The Contains check keeps an unlockable from being granted twice, and only
					// newly granted items go into CurrentMatchRewards.
					if (!saveManager.Data.Unlockables.Contains(unlockablesDatum))
					{
						saveManager.Data.CurrentMatchRewards.Add(unlockablesDatum);
						saveManager.Data.Unlockables.Add(unlockablesDatum);
					}
				}
			}
			// The achievement threshold is the number of mechanic plus item tutorials listed in
			// the UI data; for example, 5 mechanic and 3 item tutorials need 8 completed IDs.
			int num = uiManager.AdvancedTutorialsUIData.MechanicTutorialsData.Length + uiManager.AdvancedTutorialsUIData.ItemTutorialsData.Length;
			if (saveManager.Data.CompletedAdvancedTutorials.Count >= num)
			{
				achievementsManager.UnlockAchievement("ACHIEVEMENT_ADVANCED_TUTORIALS");
				// The all-tutorials rewards also require the basic tutorial and use the same
				// duplicate check.
				if (saveManager.Data.BasicTutorialCompleted)
				{
					foreach (Unlockable allTutorialsEventDatum in dataManager.ProgressionManager.ProgressionData.AllTutorialsEventData)
					{
						if (!saveManager.Data.Unlockables.Contains(allTutorialsEventDatum))
						{
							saveManager.Data.CurrentMatchRewards.Add(allTutorialsEventDatum);
							saveManager.Data.Unlockables.Add(allTutorialsEventDatum);
						}
					}
				}
			}
			// Saving before leaving for the main menu keeps the new completion and unlockables.
			saveManager.Save();
			dataManager.TransitionContext = TransitionContext.AdvancedTutorial;
			uiManager.GoToMainMenu();
		}
		else
		{
			dataManager.TransitionContext = TransitionContext.AdvancedTutorial;
			uiManager.GoToMainMenu();
		}
	}
}
