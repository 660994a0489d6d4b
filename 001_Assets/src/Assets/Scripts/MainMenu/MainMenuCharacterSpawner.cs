/*
 * Shows one menu character model at a time, loading it asynchronously and swapping it when the
 * chosen character or costume changes. InstanceCharacter decides between a question-mark
 * placeholder, a costume-only change and a full swap, and starts a load that finishes in one of
 * two CharacterInstanced handlers. While a load is in flight, the spawning flag makes new requests
 * only record the latest wanted character and costume. The handler compares that against what it
 * loaded and, on a mismatch, releases the result and reissues the request. IdleDelay then keeps
 * the model's renderers hidden for 0.4 seconds after the idle trigger fires.
 */
using System.Collections;
using Quantum;
using UnityEngine;

public class MainMenuCharacterSpawner : SRMonoBehaviour
{
	public Transform StartingTransform;

	public Transform CharacterSpots;

	public GameObject SkinChangeVFX;

	public Animator QuestionMarkObject;

	/// <summary>
	/// Set to this object's name and matched against the operation ID in each handler, so load
	/// events raised for other objects are ignored.
	/// </summary>
	private string spawnCharacterOperationID;

	private GameObject activeCharacter;

	private Animator activeCharacterAnimator;

	private int idleTriggerID = Animator.StringToHash("MenuIdle");

	private int readyIdleTriggerID = Animator.StringToHash("MenuReadyIdle");

	/// <summary>
	/// The most recently requested character and costume, which can run ahead of the spawned pair
	/// while a load is in flight.
	/// </summary>
	private int currentCharacterID;

	private int spawnedCharacterID;

	private int currentCharacterCostume;

	private int spawnedCharacterCostume;

	private Coroutine coroutineCharacter;

	private bool randomCharacter;

	private bool spawning;

	private bool readyState;

	private bool spawnReady;

	/// <summary>
	/// While a load is pending this only stores the request; the handler picks it up later.
	/// Example: character 3 is loading when 5 and then 7 are chosen; the handler sees 7 ≠ 3,
	/// releases 3 and calls this again for 7.
	/// </summary>
	public void InstanceCharacter(int characterID, int costume, bool random, bool ready = false)
	{
		if (spawning)
		{
			currentCharacterID = characterID;
			currentCharacterCostume = costume;
			return;
		}
		readyState = false;
		currentCharacterID = characterID;
		currentCharacterCostume = costume;
		spawnReady = ready;
		if (randomCharacter && !random)
		{
			QuestionMarkObject.SetTrigger("Hide");
		}
		randomCharacter = random;
		if (random)
		{
			QuestionMarkObject.SetTrigger("Appear");
			Disable();
			return;
		}
		// Asking for the character and costume already spawned does nothing.
		if (spawnedCharacterID == characterID && spawnedCharacterCostume == costume)
		{
			return;
		}
		if (activeCharacter != null)
		{
			stellarFileLoadingSystem.ReleaseGameObject(activeCharacter);
		}
		// Same character with a different costume takes the costume-change path; any other change
		// takes the full swap.
		bool flag = spawnedCharacterID == characterID && spawnedCharacterCostume != costume;
		spawnedCharacterID = characterID;
		spawnedCharacterCostume = costume;
		spawnCharacterOperationID = base.gameObject.name;
		if (flag)
		{
			HandleSkinChange();
		}
		else
		{
			HandleCharacterSwap();
		}
	}

	private void HandleSkinChange()
	{
		SkinChangeVFX.SetActive(value: false);
		staltaRioudioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/CostumeChange");
		Transform parent = CharacterSpots;
		spawning = true;
		if (activeCharacter != null)
		{
			stellarFileLoadingSystem.ReleaseGameObject(activeCharacter);
		}
		// The handler removes itself once its own operation ID arrives, so each load subscribes
		// exactly once.
		FileLoadingManager.CharacterInstanced += SkinChangeCharacterInstanced;
		fileLoadingManager.SpawnBasicCharacter(spawnCharacterOperationID, spawnedCharacterID, spawnedCharacterCostume, parent);
		SkinChangeVFX.SetActive(value: true);
	}

	private void HandleCharacterSwap()
	{
		SkinChangeVFX.SetActive(value: false);
		staltaRioudioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/CharSelectStart");
		Transform parent = CharacterSpots;
		spawning = true;
		parent.gameObject.SetActive(value: true);
		SkinChangeVFX.SetActive(value: true);
		FileLoadingManager.CharacterInstanced += CharacterInstanced;
		fileLoadingManager.SpawnBasicCharacter(spawnCharacterOperationID, spawnedCharacterID, spawnedCharacterCostume, parent);
	}

	private void CharacterInstanced(string operationID, GameObject characterGameObject, Animator characterAnimator)
	{
		if (!(spawnCharacterOperationID != operationID))
		{
			FileLoadingManager.CharacterInstanced -= CharacterInstanced;
			activeCharacter = characterGameObject;
			activeCharacterAnimator = characterAnimator;
			// Started before the renderers are hidden, so the coroutine fires the idle trigger
			// right away, and its own renderer list is re-enabled after the delay.
			SkinnedMeshRenderer[] componentsInChildren = activeCharacter.GetComponentsInChildren<SkinnedMeshRenderer>();
			if (coroutineCharacter != null)
			{
				StopCoroutine(coroutineCharacter);
			}
			coroutineCharacter = StartCoroutine(IdleDelay());
			SkinnedMeshRenderer[] array = componentsInChildren;
			foreach (SkinnedMeshRenderer skinnedMeshRenderer in array)
			{
				skinnedMeshRenderer.gameObject.SetActive(value: false);
			}
			// The reissued request reuses the stored random flag, and ready takes its default of
			// false.
			if (currentCharacterID != spawnedCharacterID || currentCharacterCostume != spawnedCharacterCostume)
			{
				stellarFileLoadingSystem.ReleaseGameObject(activeCharacter);
				spawning = false;
				InstanceCharacter(currentCharacterID, currentCharacterCostume, randomCharacter);
			}
			else
			{
				spawning = false;
				characterGameObject.SetActive(value: true);
				SkinChangeVFX.SetActive(value: true);
			}
		}
	}

	private void SkinChangeCharacterInstanced(string operationID, GameObject characterGameObject, Animator characterAnimator)
	{
		if (!(spawnCharacterOperationID != operationID))
		{
			FileLoadingManager.CharacterInstanced -= SkinChangeCharacterInstanced;
			activeCharacter = characterGameObject;
			activeCharacterAnimator = characterAnimator;
			SkinnedMeshRenderer[] componentsInChildren = activeCharacter.GetComponentsInChildren<SkinnedMeshRenderer>();
			if (coroutineCharacter != null)
			{
				StopCoroutine(coroutineCharacter);
			}
			coroutineCharacter = StartCoroutine(IdleDelay());
			SkinnedMeshRenderer[] array = componentsInChildren;
			foreach (SkinnedMeshRenderer skinnedMeshRenderer in array)
			{
				skinnedMeshRenderer.gameObject.SetActive(value: false);
			}
			if (currentCharacterID != spawnedCharacterID || currentCharacterCostume != spawnedCharacterCostume)
			{
				stellarFileLoadingSystem.ReleaseGameObject(activeCharacter);
				spawning = false;
				InstanceCharacter(currentCharacterID, currentCharacterCostume, randomCharacter);
			}
			else
			{
				spawning = false;
			}
		}
	}

	private IEnumerator IdleDelay()
	{
		SkinnedMeshRenderer[] meshRender = activeCharacter.GetComponentsInChildren<SkinnedMeshRenderer>();
		if (spawnReady)
		{
			PlayReadyIdleAnimation();
		}
		else
		{
			PlayIdleAnimaion();
		}
		yield return new WaitForSeconds(0.4f);
		SkinnedMeshRenderer[] array = meshRender;
		foreach (SkinnedMeshRenderer skinnedMeshRenderer in array)
		{
			// A renderer that has been destroyed during the wait is skipped.
			if (!(skinnedMeshRenderer == null))
			{
				skinnedMeshRenderer.gameObject.SetActive(value: true);
			}
		}
		coroutineCharacter = null;
	}

	public void PlayIdleAnimaion()
	{
		if (!(activeCharacterAnimator == null))
		{
			readyState = false;
			// Clearing the trigger before setting it keeps a stale pending trigger from firing
			// twice. Update(0) evaluates the animator at once, so the new state applies before the
			// next frame.
			activeCharacterAnimator.ResetTrigger(idleTriggerID);
			activeCharacterAnimator.SetTrigger(idleTriggerID);
			activeCharacterAnimator.Update(0f);
		}
	}

	public void PlayReadyIdleAnimation()
	{
		// The readyState guard makes repeated calls no-ops until the idle animation clears it.
		if (!readyState && !(activeCharacterAnimator == null))
		{
			readyState = true;
			activeCharacterAnimator.ResetTrigger(readyIdleTriggerID);
			activeCharacterAnimator.SetTrigger(readyIdleTriggerID);
		}
	}

	public void Disable()
	{
		if (activeCharacter != null)
		{
			stellarFileLoadingSystem.ReleaseGameObject(activeCharacter);
		}
		spawnedCharacterID = 0;
		// A costume of -1 makes the already-spawned check in InstanceCharacter fail for every
		// non-negative costume.
		spawnedCharacterCostume = -1;
		spawning = false;
	}

	private void OnDestroy()
	{
		Disable();
	}
}
