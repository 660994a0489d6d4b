/*
 * Drives a cutscene dialogue box. ShowBoxData fills in the line, stores the voice-over and music
 * parameters, and asynchronously spawns the speaker's first costume under CharacterSpot. ShowBox
 * must come after it: ShowBox waits for the box's open animation, reveals the text, starts the
 * typewriter and plays the stored voice-over and music. The typewriter uncovers TextMeshPro
 * characters one at a time through maxVisibleCharacters and reports progress in IsTyping, while
 * Skip reveals everything at once. Spawned characters are announced through the static
 * CharacterInstanced delegate, and HideBox and ShowButtonsOnly destroy them.
 */
using System.Collections;
using System.Collections.Generic;
using Quantum;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.SceneManagement;
using UnityEngine.ResourceManagement.AsyncOperations;
using TMPro;
using UnityEngine.Localization;

public class CutsceneCharacterTextBox : SRMonoBehaviour
{
    public Transform CharacterSpot;
    public TMP_Text CharacterNameText;
    public TMP_Text DialogueText;
    public Animator DialogueBoxAnimator;


    /// <summary>
    /// True from StartTyping until the typewriter reaches the last character or Skip is called, so
    /// callers can poll it to decide between skipping and advancing.
    /// </summary>
    public bool IsTyping;

    [Header("Typewritter settings")] [SerializeField]
    private float charactersPerSecond = 20;

    private int currentVisibleCharacterIndex;
    /// <summary>
    /// Built once per StartTyping and yielded for every character, so one object serves the whole
    /// run.
    /// </summary>
    private WaitForSeconds simpleDelay;
    /// <summary>
    /// Handle kept so a new StartTyping or a Skip can stop the running typewriter.
    /// </summary>
    private Coroutine TypeWriterCorroutine;

    public GameObject CharacterBox;
    public GameObject CharacterNameBox;
    public GameObject Divider;
    public GameObject Ornament;
    public GameObject Background;
    
    private HashString VODialogue;
    private HashString MusicParameter;
    

    public delegate void OnCharacterInstanced(string operationID, GameObject gameObject, Animator characterAnimator);

    /// <summary>
    /// Static, so listeners subscribe without a reference to a box; it passes the instance's
    /// transform name as operationID, the object and its Animator once instantiation completes.
    /// </summary>
    public static OnCharacterInstanced CharacterInstanced;
    
    
    /// <summary>
    /// Started from the instantiation callback, so the trigger fires only once the spawned
    /// character is active in the hierarchy and its state machine has been rebuilt from the idle
    /// pose.
    /// </summary>
    IEnumerator SetupPlayCharacterAnimation(Animator animator, string triggerName)
    {
        // Wait until the Animator is active
        while (!animator.isActiveAndEnabled || !animator.gameObject.activeInHierarchy)
        {
            yield return null;
        }

        // Reset Animator to start fresh
        animator.Rebind();
        animator.Update(0f); // Ensures idle pose is set

        // Wait another frame for the idle animation to initialize smoothly
        yield return null;

        // Trigger the new animation
        if (animator != null)
        {
            animator.SetTrigger(triggerName);
        }
    }


    /// <summary>
    /// An empty characterID hides the character, name box and divider, leaving only the line and
    /// the decoration. The text stays hidden until ShowBox reveals it.
    /// </summary>
    public void ShowBoxData(HashString characterID, string dialogue, HashString CharVODialogue,HashString MusicParameterEffect, bool longAnimation)
    {
        VODialogue = CharVODialogue;
        MusicParameter = MusicParameterEffect;
        foreach (Transform child in CharacterSpot.transform)
        {
            // Destroy is deferred to the end of the frame, so removing the previous speaker while
            // iterating the children does not disturb the loop.
            Destroy(child.gameObject);
        }

        Ornament.SetActive(true);
        Background.SetActive(true);
        
        if (!characterID.IsEmpty())
        {
            CharacterBox.SetActive(true);
            CharacterNameBox.SetActive(true);
            Divider.SetActive(true);
            
            CharacterDetails characterDetails = stellarData.CharactersDetails.GetCharacterDetails(characterID.Hash);
            // The first costume is always used, so an empty Costumes list throws here.
            AssetReferenceGameObject assetReference = characterDetails.Costumes[0].AssetReference;
            // The callback runs when loading finishes, usually after the name text below has
            // already been set.
            stellarFileLoadingSystem.InstantiateGameObject(assetReference, CharacterSpot, true, false).Completed +=
                handle =>
                {
                    GameObject instancedGameObject = (GameObject)handle.Result;
            
                    Animator characterAnimator = instancedGameObject.GetComponentInChildren<Animator>();
                    if (characterAnimator == null)
                    {
                        Debug.LogError("No Animator found on the instanced character!");
                        return;
                    }

                    characterAnimator.runtimeAnimatorController = characterDetails.BasicAnimator;

                    CharacterInstanced?.Invoke(instancedGameObject.transform.name, instancedGameObject, characterAnimator);

             
                    // Reparents only if the loader placed the instance elsewhere, then resets its
                    // local transform so it sits exactly on the spot.
                    if (instancedGameObject.transform.parent != CharacterSpot)
                    {
                        instancedGameObject.transform.SetParent(CharacterSpot);
                        instancedGameObject.transform.localPosition = Vector3.zero;
                        instancedGameObject.transform.localRotation = Quaternion.identity;
                        instancedGameObject.transform.localScale = Vector3.one;
                        
                    }
                 
                    StartCoroutine(SetupPlayCharacterAnimation(characterAnimator, "MenuReadyIdle"));
                };
            CharacterNameText.text = characterDetails.CharacterName.GetLocalizedString();
        }
        else
        {
            CharacterBox.gameObject.SetActive(false);
            CharacterNameBox.gameObject.SetActive(false);
            Divider.SetActive(false);
        }



        DialogueText.text = dialogue;
        // Hidden until ShowBox's open animation finishes, so no text shows before the box.
        DialogueText.gameObject.SetActive(false);


        gameObject.SetActive(true);
    }

    public IEnumerator ShowBox(bool hasCharacter)
    {
        gameObject.SetActive(true);
        DialogueBoxAnimator.SetBool("isRaceFinished", false);
        DialogueBoxAnimator.SetBool("hasCharacter", hasCharacter);
        // The new bool values take effect on the next animator update; reading normalizedTime now
        // could see the previous state already at 1 and skip the wait.
        yield return null;

        // Polls layer 0 until its current state has played once through (normalizedTime reaches
        // 1).
        while (DialogueBoxAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
        {
            yield return null;
        }

        DialogueText.gameObject.SetActive(true);
        StartTyping();

        // Voice-over and music play only when ShowBoxData stored non-empty IDs.
        if (!VODialogue.IsEmpty())
        {
            staltaRioudioSystem.PlaySFX(AudioInstanceCategoryID.CharacterVoiceOver, VODialogue.Value);
        }
        
        if (!MusicParameter.IsEmpty())
        {
            staltaRioudioSystem.PlayMusic(MusicParameter.Value);
        }
  
    }

    /// <summary>
    /// After Timer seconds, removes the speaker and decoration but keeps the box active with
    /// hasCharacter set, leaving only its remaining content.
    /// </summary>
    public IEnumerator ShowButtonsOnly(float Timer)
    {
        yield return new WaitForSeconds(Timer);
        foreach (Transform child in CharacterSpot.transform)
        {
            Destroy(child.gameObject);
        }

        Ornament.gameObject.SetActive(false);
        Background.gameObject.SetActive(false);
        CharacterBox.gameObject.SetActive(false);
        CharacterNameBox.gameObject.SetActive(false);
        Divider.SetActive(false);
        
        gameObject.SetActive(true);
        DialogueBoxAnimator.SetBool("isRaceFinished", false);
        DialogueBoxAnimator.SetBool("hasCharacter", true);
    }

    private IEnumerator StopDialogueMusic(float delay)
    {
        yield return new WaitForSeconds(delay);
        staltaRioudioSystem.StopAllMusic();
    }

    public void ShowBoxDialogue(HashString characterID, string dialogue, bool isMirrored, bool stopMusic, float delay)
    {
        gameObject.SetActive(true);

        if (stopMusic)
            StartCoroutine(StopDialogueMusic(delay));

        DialogueBoxAnimator.SetBool("isMirrored", isMirrored);
        // A zero-length update applies isMirrored in this frame instead of waiting for the
        // animator's next tick.
        DialogueBoxAnimator.Update(0f);

        DialogueText.text = dialogue;
        DialogueText.gameObject.SetActive(false);

        // No empty check here, unlike ShowBoxData: characterID must resolve to a character.
        CharacterDetails characterDetails = stellarData.CharactersDetails.GetCharacterDetails(characterID.Hash);
        CharacterNameText.text = characterDetails.CharacterName.GetLocalizedString();
        CharacterBox.gameObject.SetActive(false);
        CharacterNameBox.gameObject.SetActive(true);

        // Shown at once without the typewriter, so how many characters appear depends on the
        // current maxVisibleCharacters.
        DialogueText.gameObject.SetActive(true);
    }

    public void StartTyping()
    {
        // The typing sound is stopped by the same event path, either when Typewritter finishes or
        // in Skip.
        staltaRioudioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/Dialogue_SFX");
        if (TypeWriterCorroutine != null)
            StopCoroutine(TypeWriterCorroutine);

        simpleDelay = new WaitForSeconds(1 / charactersPerSecond);

        IsTyping = true;
        DialogueText.maxVisibleCharacters = 0;
        currentVisibleCharacterIndex = 0;

        TypeWriterCorroutine = StartCoroutine(Typewritter());
    }

    public void Skip()
    {
        staltaRioudioSystem.StopSFX(AudioInstanceCategoryID.UI, AudioContextStopMode.AllowFadeOut,"event:/Sound Effects/UI/Dialogue_SFX");
        staltaRioudioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/Dialogue_Next");
        StopCoroutine(TypeWriterCorroutine);
        // Reveals every character at once, using the count from the mesh update the typewriter
        // forced.
        DialogueText.maxVisibleCharacters = DialogueText.textInfo.characterCount;

        IsTyping = false;

        // Skipping also cuts the voice-over that ShowBox started.
        staltaRioudioSystem.StopAllSFXFromSource(AudioInstanceCategoryID.CharacterVoiceOver);
    }

    private IEnumerator Typewritter()
    {
        // Rebuilds the mesh so textInfo reflects the newly assigned text; otherwise characterCount
        // could be stale.
        DialogueText.ForceMeshUpdate();
        
        var textInfo = DialogueText.textInfo;

        // For "Hi!" (3 characters) at 20 per second, there are three reveals, each followed by a
        // 0.05 s wait, so IsTyping clears after about 0.15 s.
        while (currentVisibleCharacterIndex < textInfo.characterCount)
        {
            var c = textInfo.characterInfo[currentVisibleCharacterIndex];
            DialogueText.maxVisibleCharacters += 1;
            yield return simpleDelay;
            currentVisibleCharacterIndex += 1;
        }

        IsTyping = false;
        
        staltaRioudioSystem.StopSFX(AudioInstanceCategoryID.UI, AudioContextStopMode.AllowFadeOut,"event:/Sound Effects/UI/Dialogue_SFX");
    }

    public void HideBox()
    {
        foreach (Transform child in CharacterSpot.transform)
        {
            Destroy(child.gameObject);
        }

        gameObject.SetActive(false);
    }
}
