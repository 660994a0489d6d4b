/*
 * Drives the training-mode HUD, turning held directional UI inputs into training actions and
 * keeping the prompts and chronometer in step with them. Each unpaused update runs three hold
 * timers: Right2 toggles frame-by-frame, Up2 opens the equip-item menu, and Left2 restarts. Each
 * timer fills its prompt bar until HoldTimeToTriggerAction is reached. The triggeredAPrompt flag,
 * shared by the frame-by-frame and restart handlers, lets one continuous hold fire only one of
 * those actions. Option changes are flagged and applied on the next unpaused update. Restart and
 * exit both reset the adjustment options to their defaults before leaving the level.
 */
using Quantum;
using TMPro;
using UnityEngine;

/// <summary>
/// HUD that shows specific training mode information.
/// </summary>
public class TrainingMatchHUD : SpeedRunnersMatchHUD
{
	#region Fields

	public CharacterHUD CharacterHUD = default;
	public GameAdjustmentOptions GameAdjustmentOptions;
	public TrainingMatchHUDChronometer Chronometer;

	[Header("Equip Item")]
	public Animator EquipItemMenuAnimator;
	public UINavigator EquipItemNavigator;
	public Transform ItemButtonsContainer;
	public TMP_Text CurrentItemName;

	[Header("Prompts")]
	public TrainingMatchHUDPrompt StartFrameByFramePrompt;
	public TrainingMatchHUDPrompt ExitFrameByFramePrompt;
	public TrainingMatchHUDPrompt NextFramePrompt;
	public TrainingMatchHUDPrompt FocusOnPlayerPrompt;
	public TrainingMatchHUDPrompt FocusOnGhostPrompt;
	public TrainingMatchHUDPrompt OpenItemListPrompt;
	public TrainingMatchHUDPrompt RestartPrompt;

	public float HoldTimeToTriggerAction = 1f;

	/// <summary>
	/// True if the player did trigger any massive action, this is to avoid the player
	/// triggering another action holding a button (Start frame by frame -> Exit frame by frame, for example).
	/// </summary>
	private bool triggeredAPrompt = false;
	private bool isEquipItemMenuVisible = false;
	/// <summary>
	/// Set when frame-by-frame is toggled or when the pause ends. OnUpdate consumes it by applying
	/// the general options and refreshing the prompts.
	/// </summary>
	private bool requestedGameAdjustmentsUpdate = false;
	private bool isPauseActive = false;
	/// <summary>
	/// Seconds each button has been held, measured in unscaled time so that hold detection still
	/// works while game time is stepped or slowed.
	/// </summary>
	private float frameByFrameHoldTime;
	private float itemsHoldTime;
	private float restartHoldTime;

	#endregion

	#region Initialization Methods

	/// <summary>
	/// Initialize all needed data
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();

		//we update this manually as this component is deactivated by default in the inspector to work with debug presets easier
		uiManager.MatchHUD = this;

		// Unsubscribed in OnDestroy. Without that, a destroyed HUD would keep receiving pause
		// changes.
		PauseMenu.PauseStateChanged += OnPauseStateChange;

		UpdatePromptsVisibility();
		InitializeItemNavigator();

		// Hides the container that holds the character indicators, addressed through the parent of
		// the first indicator.
		CharacterIndicators[0].transform.parent.gameObject.SetActive(false);

		Chronometer.Initialize();
	}

	/// <summary>
	/// Child 0 of ItemButtonsContainer is always the "none" option, and child i (i ≥ 1) maps to
	/// Items[i - 1]. Example: with 5 children and 3 items, children 1 to 3 show items 0 to 2 and
	/// child 4 is toggled off.
	/// </summary>
	public void InitializeItemNavigator()
	{
		EquipItemNavigator.EnableNavigation(true);

		int buttonsCount = ItemButtonsContainer.childCount;
		if (buttonsCount > 0)
		{
			EquipableItemOption noneOption = GetEquipableItemOption(0);
			if (noneOption != null)
			{
				noneOption.InitializeAsNone(this);
			}
		}

		for (int i = 1; i < buttonsCount; i++)
		{
			EquipableItemOption equipableItemOption = GetEquipableItemOption(i);
			int itemIndex = i - 1;
			if (itemIndex < uiManager.ItemsUIData.Items.Count)
			{
				if (equipableItemOption != null)
				{
					equipableItemOption.Initialize(this, uiManager.ItemsUIData.Items[itemIndex]);
					equipableItemOption.ToggleElement(true);
				}
			}
			else
			{
				equipableItemOption.ToggleElement(false);
			}
		}
	}

	/// <summary>
	/// Marks the character HUD as uninitialized so that the next character creation binds it again.
	/// </summary>
	public override void Reload()
	{
		base.Reload();

		CharacterHUD.Initialized = false;
		CharacterHUD.gameObject.SetActive(false);
	}

	protected override void OnCharacterCreation(StellarCharacterData characterData)
	{
		base.OnCharacterCreation(characterData);
		// Only the first character created after Initialize or Reload is bound. Later creations
		// leave the HUD on that character.
		if (!CharacterHUD.Initialized)
		{
			CharacterHUD.Initialize(characterData);
		}
	}

	#endregion

	protected override void OnUpdate()
	{
		base.OnUpdate();

		// While paused, no chronometer, hold timer or option change is processed. The base update
		// above still runs.
		if (isPauseActive) return;

		Chronometer.OnUpdate();

		if (requestedGameAdjustmentsUpdate)
		{
			requestedGameAdjustmentsUpdate = false;
			GameAdjustmentOptions.ApplyGeneralOptions();
			UpdatePromptsVisibility();
		}

		UpdateFrameByFrameOptions();
		UpdateEquipItemOptions();
		UpdateRestartOption();

		if (triggeredAPrompt && !inputSystem.GetUIInputHold(UIKey.Up2) && !inputSystem.GetUIInputHold(UIKey.Down2) && !inputSystem.GetUIInputHold(UIKey.Left2) && !inputSystem.GetUIInputHold(UIKey.Right2))
		{
			triggeredAPrompt = false;
		}
	}

	#region Update Methods

	/// <summary>
	/// A single Right2 press steps one frame while frame-by-frame is active, and holding Right2
	/// toggles the mode. The threshold is checked before the time is added, so the toggle fires on
	/// the first update after the hold time has already reached the limit. Example: at 60 fps with
	/// a 1 s limit, the toggle fires on about the 61st held frame.
	/// </summary>
	private void UpdateFrameByFrameOptions()
	{
		if (gameTimeSystem.IsFrameByFrameActive() && inputSystem.GetUIInputDown(UIKey.Right2))
		{
			gameTimeSystem.NextFrame();
		}

		if (inputSystem.GetUIInputHold(UIKey.Right2))
		{
			if (!triggeredAPrompt)
			{
				// After toggling, the timer is zeroed but this frame's delta is still added below.
				// Because triggeredAPrompt is now set, later held frames skip this block until
				// every directional input is released.
				if (frameByFrameHoldTime >= HoldTimeToTriggerAction)
				{
					GameAdjustmentOptions.IsFrameByFrameActive = !GameAdjustmentOptions.IsFrameByFrameActive;
					frameByFrameHoldTime = 0;
					requestedGameAdjustmentsUpdate = true;
					triggeredAPrompt = true;
				}
				frameByFrameHoldTime += Time.unscaledDeltaTime;

				UpdatePromptFillProgress(StartFrameByFramePrompt, frameByFrameHoldTime);
				UpdatePromptFillProgress(ExitFrameByFramePrompt, frameByFrameHoldTime);
				return;
			}
		}
		else if (frameByFrameHoldTime != 0f)
		{
			frameByFrameHoldTime = 0f;
			UpdatePromptFillProgress(StartFrameByFramePrompt, frameByFrameHoldTime);
			UpdatePromptFillProgress(ExitFrameByFramePrompt, frameByFrameHoldTime);
		}
	}

	/// <summary>
	/// Works like the frame-by-frame hold, but calls OnRestart once the hold time is reached.
	/// triggeredAPrompt stops a continued hold from firing again.
	/// </summary>
	private void UpdateRestartOption()
	{
		if (inputSystem.GetUIInputHold(UIKey.Left2))
		{
			if (!triggeredAPrompt)
			{
				if (restartHoldTime >= HoldTimeToTriggerAction)
				{
					triggeredAPrompt = true;
					OnRestart();
				}
				restartHoldTime += Time.unscaledDeltaTime;

				UpdatePromptFillProgress(RestartPrompt, restartHoldTime);
				return;
			}
		}
		else if (restartHoldTime != 0f)
		{
			restartHoldTime = 0f;

			UpdatePromptFillProgress(RestartPrompt, restartHoldTime);
		}
	}

	/// <summary>
	/// Holding Up2 opens the item menu and switches input to the UI context. Releasing Up2 closes
	/// it and equips the highlighted item. This handler neither reads nor sets triggeredAPrompt.
	/// </summary>
	private void UpdateEquipItemOptions()
	{
		if (isEquipItemMenuVisible)
		{
			// Releasing Up2 is the confirm action. The command is sent for the first
			// StellarCharacter entity found, and only if the navigator has a last highlighted
			// element.
			if (!inputSystem.GetUIInputHold(UIKey.Up2))
			{
				inputSystem.CurrentContext = InputContext.Gameplay;
				isEquipItemMenuVisible = false;
				itemsHoldTime = 0f;
				OpenItemListPrompt.UpdateFillProgress(0f);

				if (TryFindFirstCharacterEntity(out EntityRef targetEntity) && EquipItemNavigator.LastHighlightedElement != null)
				{
					EquipableItemOption equipableItemOption = EquipItemNavigator.LastHighlightedElement.GetComponent<EquipableItemOption>();
					CommandEquipItem command = new CommandEquipItem { EntityRef = targetEntity, ItemHash = equipableItemOption.ItemID.Hash };
					simulationSystem.SendCommand(command);
				}

				EquipItemMenuAnimator.SetTrigger("Hide");
			}
		}
		else
		{
			if (inputSystem.GetUIInputHold(UIKey.Up2))
			{
				if (itemsHoldTime >= HoldTimeToTriggerAction)
				{
					// The timer keeps its value while the menu is open. It is zeroed when the menu
					// closes.
					inputSystem.CurrentContext = InputContext.UI;
					isEquipItemMenuVisible = true;
					EquipItemMenuAnimator.SetTrigger("Show");
				}
				itemsHoldTime += Time.unscaledDeltaTime;

				UpdatePromptFillProgress(OpenItemListPrompt, itemsHoldTime);
				return;
			}
			else if (itemsHoldTime != 0f)
			{
				itemsHoldTime = 0f;
				UpdatePromptFillProgress(OpenItemListPrompt, itemsHoldTime);
			}
		}
	}

	#endregion

	#region Event's Handlers

	/// <summary>
	/// When the pause ends, the adjustment options are applied again on the next unpaused update,
	/// since they may have been changed while paused.
	/// </summary>
	private void OnPauseStateChange(bool paused)
	{
		isPauseActive = paused;

		if (!isPauseActive)
		{
			requestedGameAdjustmentsUpdate = true;
			UpdatePromptsVisibility();
		}
	}

	public override void OnRestart()
	{
		base.OnRestart();
		GameAdjustmentOptions.ResetToDefaults();
		UpdatePromptsVisibility();
		audioManager.StellarSystem.StopAllMusic();
		sceneLoader.RestartCurrentLevel();
	}

	public override void OnExit()
	{
		base.OnExit();

		dataManager.ProgressionManager.CheckToUnlockTreasureRewards();
		dataManager.TransitionContext = TransitionContext.Practice;

		GameAdjustmentOptions.ResetToDefaults();
		UpdatePromptsVisibility();
		audioManager.StellarSystem.StopAllMusic();
		uiManager.GoToMainMenu(true);
	}

	#endregion

	private EquipableItemOption GetEquipableItemOption(int index)
	{
		return ItemButtonsContainer.GetChild(index).GetComponent<EquipableItemOption>();
	}

	/// <summary>
	/// Frame-by-frame on shows Exit and NextFrame, and off shows Start. Both focus prompts always
	/// end up hidden, and the item and restart prompts are always shown.
	/// </summary>
	private void UpdatePromptsVisibility()
	{
		StartFrameByFramePrompt.gameObject.SetActive(false);
		ExitFrameByFramePrompt.gameObject.SetActive(false);
		NextFramePrompt.gameObject.SetActive(false);
		FocusOnPlayerPrompt.gameObject.SetActive(false);
		FocusOnGhostPrompt.gameObject.SetActive(false);

		if (GameAdjustmentOptions.IsFrameByFrameActive)
		{
			ExitFrameByFramePrompt.gameObject.SetActive(true);
			NextFramePrompt.gameObject.SetActive(true);
		}
		else
		{
			StartFrameByFramePrompt.gameObject.SetActive(true);
		}

		OpenItemListPrompt.gameObject.SetActive(true);

		RestartPrompt.gameObject.SetActive(true);
	}

	private void UpdatePromptFillProgress(TrainingMatchHUDPrompt prompt, float holdTime)
	{
		// InverseLerp clamps the value to 0..1. With a 1 s hold limit, 0.5 s gives 0.5 and 1.3 s
		// gives 1.
		float fillProgress = Mathf.InverseLerp(0f, HoldTimeToTriggerAction, holdTime);
		prompt.UpdateFillProgress(fillProgress);
	}

	private bool TryFindFirstCharacterEntity(out EntityRef targetEntity)
	{
		targetEntity = EntityRef.None;

		// Reads the verified frame, not the predicted one, and takes the first StellarCharacter
		// the filter yields. If there is none, it returns false and targetEntity stays
		// EntityRef.None.
		ComponentFilter<StellarCharacter> charactersFilter = QuantumRunner.Default.Game.Frames.Verified.Filter<StellarCharacter>();
		if (charactersFilter.Next(out EntityRef entity, out StellarCharacter stellarCharacter))
		{
			targetEntity = entity;
			return true;
		}
		return false;
	}

	public void UpdateCurrentItemName(string itemName)
	{
		CurrentItemName.text = itemName;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		PauseMenu.PauseStateChanged -= OnPauseStateChange;
	}
}
