/*
 * Spawns a character model for the tournament match result screen and plays phase animations on
 * it. InstanceCharacter stores the winner and eliminated flags, subscribes to
 * FileLoadingManager.CharacterInstanced and asks for a spawn keyed by this GameObject's name.
 * CharacterInstanced accepts only that key, stores the model and its animator, activates this
 * object and raises OnCharacterInstanceFinished. The explosion and run-out phases drive the
 * spawner's own Animator, while victory, idle, run and tumble drive the spawned character's
 * animator, so those calls need the spawn to have finished. Update waits two seconds after the
 * explosion phase starts, then triggers the floor's elimination animation once.
 */
using System;
using Quantum;
using UnityEngine;

public class TournamentMatchResultCharacterSpawner : SRMonoBehaviour
{
	public delegate void CharacterInstanceFinished();

	public Camera CharacterCamera;

	public Transform CharacterContainer;

	public Animator Animator;

	public TournamentMatchResultCharacterFloor CharacterFloor;

	private GameObject activeCharacter;

	private Animator activeCharacterAnimator;

	private bool triggerWinnerAnimation;

	private bool triggerEliminatedAnimation;

	private string spawnCharacterOperationID;

	/// <summary>
	/// Trigger names are hashed once per instance so each SetTrigger call passes an int.
	/// </summary>
	private int explosionTriggerID = Animator.StringToHash("Explode");

	private int runOutOfScreenTriggerID = Animator.StringToHash("RunOutOfScreen");

	private int idleTriggerID = Animator.StringToHash("Idle");

	private int runTriggerID = Animator.StringToHash("Run");

	private int tumbleTriggerID = Animator.StringToHash("Tumble");

	private int victoryTriggerID = Animator.StringToHash("Victory");

	private float explosionTimer;

	private bool activeTimer;

	/// <summary>
	/// Stays true after the floor trigger fires until the next InstanceCharacter, so the floor
	/// animates once per spawn.
	/// </summary>
	private bool exploted;

	public event CharacterInstanceFinished OnCharacterInstanceFinished;

	public void InstanceCharacter(int characterID, int costumeIndex, bool isWinner, bool isEliminated)
	{
		CharacterCamera.gameObject.SetActive(value: false);
		exploted = false;
		// The GameObject name becomes the operation ID that CharacterInstanced compares against
		// incoming results.
		spawnCharacterOperationID = base.gameObject.name;
		triggerWinnerAnimation = isWinner;
		triggerEliminatedAnimation = isEliminated;
		// The handler is subscribed before the spawn request, so it is already in place if the
		// event fires during that call.
		FileLoadingManager.CharacterInstanced += CharacterInstanced;
		fileLoadingManager.SpawnBasicCharacter(spawnCharacterOperationID, characterID, costumeIndex, CharacterContainer);
	}

	public void StartExplosionPhase()
	{
		if (triggerEliminatedAnimation)
		{
			Animator.ResetTrigger(explosionTriggerID);
			Animator.SetTrigger(explosionTriggerID);
			// Starts the two-second countdown in Update, which only eliminated characters reach.
			activeTimer = true;
		}
	}

	public void StartRunOutOfScreenPhase()
	{
		// Only characters that were not eliminated run off screen; eliminated ones explode
		// instead.
		if (!triggerEliminatedAnimation)
		{
			Animator.ResetTrigger(runOutOfScreenTriggerID);
			Animator.SetTrigger(runOutOfScreenTriggerID);
		}
	}

	public void StartWinnerPhase()
	{
		if (triggerWinnerAnimation)
		{
			// activeCharacterAnimator stays null until CharacterInstanced has run for this
			// spawner.
			activeCharacterAnimator.ResetTrigger(victoryTriggerID);
			activeCharacterAnimator.SetTrigger(victoryTriggerID);
			CharacterCamera.gameObject.SetActive(value: true);
		}
	}

	public void PlayIdleAnimaion()
	{
		activeCharacterAnimator.ResetTrigger(idleTriggerID);
		activeCharacterAnimator.SetTrigger(idleTriggerID);
	}

	public void PlayRunAnimation()
	{
		activeCharacterAnimator.ResetTrigger(runTriggerID);
		activeCharacterAnimator.SetTrigger(runTriggerID);
	}

	public void PlayTumbleAnimation()
	{
		activeCharacterAnimator.ResetTrigger(tumbleTriggerID);
		activeCharacterAnimator.SetTrigger(tumbleTriggerID);
	}

	private void CharacterInstanced(string operationID, GameObject characterGameObject, Animator characterAnimator)
	{
		// Results for other spawners' operation IDs are ignored and the subscription is kept.
		if (!(spawnCharacterOperationID != operationID))
		{
			// Unsubscribing here stops later spawns by other objects from reaching this handler.
			FileLoadingManager.CharacterInstanced -= CharacterInstanced;
			activeCharacter = characterGameObject;
			activeCharacterAnimator = characterAnimator;
			base.gameObject.SetActive(value: true);
			this.OnCharacterInstanceFinished?.Invoke();
		}
	}

	private void HideFloorExplosion()
	{
		CharacterFloor.Animator.SetTrigger("Eliminated");
	}

	public void Update()
	{
		if (activeTimer && !exploted)
		{
			explosionTimer += Time.deltaTime;
			// Time.deltaTime accumulates frame time, so at 60 frames per second the floor fires
			// after about 120 frames.
			if (explosionTimer >= 2f)
			{
				HideFloorExplosion();
				activeTimer = false;
				exploted = true;
				explosionTimer = 0f;
			}
		}
	}

	public void Clear()
	{
		if (activeCharacter != null)
		{
			UnityEngine.Object.Destroy(activeCharacter);
			activeCharacterAnimator = null;
		}
		// An empty ID makes a result that arrives late no longer match this spawner's name.
		spawnCharacterOperationID = "";
		base.gameObject.SetActive(value: false);
	}
}
