/*
 * Runs a campaign chapter's pre-match dialogue as a UI screen, then shows a game-mode title card
 * before handing control back to the simulation. PlayCampaignDialogue looks up the chapter's
 * dialogue, shows its first line and renders the speaker into a camera-driven frame. Each confirm
 * press in UpdateScreen advances one line and moves the frame to the other of two spots. After the
 * last line, or when the cancel hold bar fills, EndDialogue opens the game-mode screen with the
 * player's character. StartIntro, reached by timer or input, plays the hide animation, tears the
 * screen down and sends CommandCampaignDialogueFinished. The flags IsDialogueActive and
 * showingGameModeScreen decide which phase UpdateScreen acts on.
 */
using System.Collections;
using Photon.Deterministic;
using Quantum;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Localization;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.UI;

public class CampaignDialogueMediaHUD : UIScreen
{
    /// <summary>
    /// Read through the singleton on each access, so the chapter used is whichever one is active at
    /// call time.
    /// </summary>
    private CampaignManager campaignManager => GameManager.Instance.DataManager.CampaignManager;
    private AudioManager audioManager => GameManager.Instance.AudioManager;

    public CutsceneCharacterTextBox DialogueBox;
    public CampaignDialogueData DialogueData;

    /// <summary>
    /// Set by PlayCampaignDialogue and read by UpdateScreen on every confirm press.
    /// </summary>
    private CampaignDialogue currentDialogue;
    /// <summary>
    /// Index into currentDialogue.Dialogues of the line now on screen; reset to 0 per dialogue and
    /// incremented once per accepted press.
    /// </summary>
    private int currentCharacterDialogueIndex;

    public Transform CharacterRenderSpot;
    public RectTransform CharacterSpot1;
    public RectTransform CharacterSpot2;

    private bool IsDialogueActive;
    private bool isShowingLastDialogue;
    /// <summary>
    /// True while CharacterFrame sits at CharacterSpot1; UpdateScreen uses it to put the next
    /// speaker at the other spot.
    /// </summary>
    private bool LeftFrameInUse;

    public LocalizedString CampaignRaceName;
    public LocalizedString EscapeRoomName;
    public LocalizedString BossFightName;
    public LocalizedString EndlessFalconName;
    public LocalizedString EndlessFrogName;
    public LocalizedString CampaignLapsRaceName;
    public LocalizedString CampaignHazardsRaceName;
    public Animator GameModeScreenAnimator;
    /// <summary>
    /// Seconds the game-mode screen stays up before StartIntro runs on its own; counted down in
    /// unscaled time, so it still runs while the time scale is zero.
    /// </summary>
    public float GameModeScreenTime;
    private bool showingGameModeScreen;
    private float GameModeScreenTimer;
    
    public PauseHoldBar CancelHoldBar;
    public Camera Camera;
    public RawImage CharacterFrame;
    public TMPro.TMP_Text GamemodeText;
    public delegate void OnCharacterInstanced(string operationID, GameObject gameObject, Animator characterAnimator);
    /// <summary>
    /// Raised after a character render is instantiated, with the instance's name, the object and
    /// the child Animator whose controller was just replaced.
    /// </summary>
    public static OnCharacterInstanced CharacterInstanced;

    public AssetReference CampaignGameplayAudioBank;
    /// <summary>
    /// Set once the Campaign_Gameplay bank reports loaded, so later dialogues skip the load
    /// request.
    /// </summary>
    private bool audioBanksLoaded = false;
    
    public override void UpdateScreen()
    {
        base.UpdateScreen();

        // A confirm press or left click drives the dialogue only while the game-mode screen is not
        // up; that screen handles its own input further down.
        if (inputSystem.GetUIInputDown(UIKey.Confirm) || inputSystem.IsMouseLeftClickPressed())
        {
            if (!showingGameModeScreen)
            {
                isShowingLastDialogue = currentCharacterDialogueIndex >= currentDialogue.Dialogues.Count - 1;
                
                if (IsDialogueActive)
                {
                    // Presses are ignored while the box's animation is still below normalized time
                    // 1, so a fast click cannot dismiss a line mid-animation.
                    if (DialogueBox.gameObject.activeInHierarchy && DialogueBox.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
                    {
                        return;
                    }
            
                    audioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/Dialogue_Next");
                    
                    GameObjectUtils.Hide(DialogueBox);

                    // EndDialogue clears IsDialogueActive, so later presses no longer advance
                    // lines and the game-mode screen takes over.
                    if (isShowingLastDialogue)
                    {
                        if (isShowingLastDialogue)
                        {
                            EndDialogue();
                        }
                    }

                    if (!isShowingLastDialogue && currentDialogue.Dialogues.Count != 0)
                    {
                        // The index moves before the lookup, so the line shown is the one after
                        // the line just dismissed.
                        currentCharacterDialogueIndex++;
                        var dialogue = currentDialogue.Dialogues[currentCharacterDialogueIndex];
                        var characterId = dialogue.CharacterID;
                        var dialogueText = dialogue.Text.GetLocalizedString();

                        // The new speaker goes to the spot opposite the current one. The box's
                        // side flag reads !LeftFrameInUse after Load3DCharacterRender has updated
                        // it, so it is true when the frame is on the right.
                        if (LeftFrameInUse)
                        {
                            Load3DCharacterRender(currentDialogue.Dialogues[currentCharacterDialogueIndex].CharacterID, false);
                        }
                        else
                        {
                            Load3DCharacterRender(currentDialogue.Dialogues[currentCharacterDialogueIndex].CharacterID, true);
                        }

                        DialogueBox.ShowBoxDialogue(characterId, dialogueText, !LeftFrameInUse, dialogue.StopMusic, dialogue.StopDelay);
                    }
                }
            }
        }

        // The game-mode screen closes when GameModeScreenTimer reaches zero. It also closes on a
        // confirm press or click once the animator has left its Show state.
        if (showingGameModeScreen)
        {
            if (GameModeScreenTimer > 0)
            {
                GameModeScreenTimer -= Time.unscaledDeltaTime;
            }
            else
            {
                StartIntro();    
            }
            
            if (!GameModeScreenAnimator.GetCurrentAnimatorStateInfo(0).IsName("Show"))
            {
                if (inputSystem.GetUIInputDown(UIKey.Confirm) || inputSystem.IsMouseLeftClickPressed())
                {
                    StartIntro();    
                }    
            }
        }
        
        // Holding cancel until the bar fills skips the remaining lines straight to the game-mode
        // screen.
        if (CancelHoldBar.CheckHoldBar())
        {
           EndDialogue();
        }
    }
    
    public void PlayCampaignDialogue()
    {
        showingGameModeScreen = false;
        
        var dialogueID = campaignManager.ActiveChapter.DialogueID;
        currentCharacterDialogueIndex = 0;
        // The bank load is requested on each call until AudioBankLoaded has confirmed it; the
        // handler is subscribed before the load call.
        if (!audioBanksLoaded)
        {
            StaltaRioudioSystem.BankLoaded += AudioBankLoaded;
            audioManager.StellarSystem.LoadBank(CampaignGameplayAudioBank, "Campaign_Gameplay");
        }

        IsDialogueActive = true;
        
        inputSystem.SetInputMode("CampaignDialogue", InputContext.UI);
        currentDialogue = GetDialogue(dialogueID);
        Load3DCharacterRender(currentDialogue.Dialogues[0].CharacterID, true);
        if (!currentDialogue.MusicEventID.IsEmpty()) audioSystem.PlayMusic(currentDialogue.MusicEventID.Value, true);
        DialogueBox.gameObject.SetActive(true);
        CharacterFrame.gameObject.SetActive(true);

        var dialogue = currentDialogue.Dialogues[0];
        // false gives the box its left-speaker form, matching the frame placed at CharacterSpot1
        // above.
        DialogueBox.ShowBoxDialogue(dialogue.CharacterID, dialogue.Text.GetLocalizedString(), false, dialogue.StopMusic, dialogue.StopDelay);
    }

    /// <summary>
    /// Linear search of DialogueData.Dialogues by ID. The first match wins; no match logs an error
    /// and returns null.
    /// </summary>
    public CampaignDialogue GetDialogue(HashString dialogueID)
    {
        foreach (var dialogue in DialogueData.Dialogues)
        {
            if (dialogue.CampaignDialogueID == dialogueID) return dialogue;
        }
        
        Debug.LogError("No stored dialogue matches the id");

        return null;
    }

    /// <summary>
    /// Replaces whatever is under CharacterRenderSpot with the named character's first costume. It
    /// moves CharacterFrame to spot 1 when Left is true, otherwise to spot 2, and records the side
    /// in LeftFrameInUse. The load is asynchronous, so the character appears only when the
    /// completion callback runs. An empty name still moves the frame but loads nothing and logs an
    /// error.
    /// </summary>
    public void Load3DCharacterRender(HashString name, bool Left)
    {
        // Old renders are removed first so only the newest speaker remains; Unity's Destroy takes
        // effect at the end of the frame.
        foreach (Transform item in CharacterRenderSpot.transform) {
            Destroy(item.gameObject);
        }
        
        if (Left)
        {
            CharacterFrame.rectTransform.position = CharacterSpot1.position;
            LeftFrameInUse = true;
        }
        else
        {
            CharacterFrame.rectTransform.position = CharacterSpot2.position;
            LeftFrameInUse = false;
        }
        
        if (!name.IsEmpty())
        {
            var characterDetails = stellarData.CharactersDetails.GetCharacterDetails(name.Hash);
            
            AssetReferenceGameObject Costume = characterDetails.Costumes[0].AssetReference; 
            var handle = fileLoadingSystem.InstantiateGameObject(Costume, CharacterRenderSpot);
            handle.Completed += (AsyncOperationHandle handle) => {
                GameObject gameObject = (GameObject) handle.Result;
                // The Animator is taken from the instance's first child, and its controller is
                // swapped for the character's BasicAnimator.
                var componentInChildren = gameObject.transform.GetChild(0).GetComponent<Animator>();
                componentInChildren.runtimeAnimatorController = characterDetails.BasicAnimator;
                
                CharacterInstanced?.Invoke(gameObject.transform.name, gameObject, componentInChildren);
                
                // If the instance ended up outside CharacterRenderSpot, it is moved under it and
                // its local transform is reset to sit at the render origin.
                if(gameObject.transform.parent != CharacterRenderSpot) {
                    gameObject.transform.SetParent(CharacterRenderSpot);
                    gameObject.transform.localPosition = Vector3.zero;
                    gameObject.transform.localRotation = Quaternion.identity;
                    gameObject.transform.localScale = Vector3.one;                

                }
                // Creates the camera's target texture and forces one render into it after the
                // character is in place.
                Camera.targetTexture.Create();
                Camera.Render();

                componentInChildren.SetTrigger("MenuReadyIdle");
            };
            
        }
        else
        {
            Debug.LogError("No character name assigned");
        }
        
    }

    /// <summary>
    /// Ends the dialogue phase and opens the game-mode screen. Input stays in CampaignDialogue mode
    /// until WaitUntilHideAnimation disables it.
    /// </summary>
    private void EndDialogue()
    {
        IsDialogueActive = false;
        GameObjectUtils.Hide(DialogueBox);
        DialogueBox.gameObject.SetActive(false);
        CharacterFrame.gameObject.SetActive(false);
        ShowGameModeScreen();
    }

    /// <summary>
    /// Sets the title text from the active chapter's GameModeID; any mode not listed leaves it
    /// empty. It then loads the chapter's player character through the same asynchronous path as
    /// Load3DCharacterRender and starts the Show animation.
    /// </summary>
    public void ShowGameModeScreen()
    {
        var currentGameMode = campaignManager.ActiveChapter.GameModeID;

        var gameModeName = "";
        
        if (currentGameMode == GameModeID.CampaignRace) gameModeName = CampaignRaceName.GetLocalizedString();
        else if (currentGameMode == GameModeID.EscapeRoom) gameModeName = EscapeRoomName.GetLocalizedString();
        else if (currentGameMode == GameModeID.BossFight) gameModeName = BossFightName.GetLocalizedString();
        else if (currentGameMode == GameModeID.EndlessFalcon) gameModeName = EndlessFalconName.GetLocalizedString();
        else if (currentGameMode == GameModeID.EndlessFrog) gameModeName = EndlessFrogName.GetLocalizedString();
        else if (currentGameMode == GameModeID.CampaignLapsRace) gameModeName = CampaignLapsRaceName.GetLocalizedString();
        else if (currentGameMode == GameModeID.CampaignHazardsRace) gameModeName = CampaignHazardsRaceName.GetLocalizedString();

        GamemodeText.text = gameModeName;
        
        var playerName = campaignManager.ActiveChapter.PlayerCharacter;

        foreach (Transform item in CharacterRenderSpot.transform) {
            Destroy(item.gameObject);
        }
        
        var characterDetails = stellarData.CharactersDetails.GetCharacterDetails(playerName.Hash);

        AssetReferenceGameObject Costume = characterDetails.Costumes[0].AssetReference; 
        var handle = fileLoadingSystem.InstantiateGameObject(Costume, CharacterRenderSpot);
        handle.Completed += (AsyncOperationHandle handle) => {
            GameObject gameObject = (GameObject) handle.Result;
            var componentInChildren = gameObject.transform.GetChild(0).GetComponent<Animator>();
            componentInChildren.runtimeAnimatorController = characterDetails.BasicAnimator;
                
            CharacterInstanced?.Invoke(gameObject.transform.name, gameObject, componentInChildren);
                
            if(gameObject.transform.parent != CharacterRenderSpot) {
                gameObject.transform.SetParent(CharacterRenderSpot);
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.transform.localRotation = Quaternion.identity;
                gameObject.transform.localScale = Vector3.one;                

            }
            Camera.targetTexture.Create();
            Camera.Render();

            componentInChildren.SetTrigger("MenuReadyIdle");
        };
        // The timer and showingGameModeScreen are set only a frame later by
        // WaitUntilShowAnimation, so UpdateScreen ignores this screen on the frame it opens.
        StartCoroutine(WaitUntilShowAnimation());
    }

    public void StartIntro()
    {
        // Clearing the flag at once stops UpdateScreen from calling StartIntro again on later
        // frames while the hide coroutine runs.
        showingGameModeScreen = false;
        StartCoroutine(WaitUntilHideAnimation());
    }
    
    private IEnumerator WaitUntilShowAnimation()
    {
        GameModeScreenAnimator.SetTrigger("Show");

        yield return null;
        
        GameModeScreenTimer = GameModeScreenTime;
        
        showingGameModeScreen = true;
    }

    /// <summary>
    /// Waits one frame after the Hide trigger, then waits a time derived from the current animator
    /// state before tearing down and notifying the simulation.
    /// </summary>
    private IEnumerator WaitUntilHideAnimation()
    {
        GameModeScreenAnimator.SetTrigger("Hide");
        
        yield return null;

        var stateInfo = GameModeScreenAnimator.GetCurrentAnimatorStateInfo(0);
        // Keeps only the fraction within one loop, wrapped into [0,1). For example, 2.25 becomes
        // 0.25, and with a 2 s clip the wait is 0.5 s.
        float normalizedTime = stateInfo.normalizedTime % 1;
        if (normalizedTime < 0) normalizedTime += 1;
        float animationTime = stateInfo.length * normalizedTime;
        
        // WaitForSeconds uses scaled time, unlike the unscaled countdown in UpdateScreen.
        yield return new WaitForSeconds(animationTime);
        
        IsDialogueActive = false;
        inputSystem.DisableInputMode("CampaignDialogue");
        foreach (Transform item in CharacterRenderSpot.transform) {
            Destroy(item.gameObject);
        }
        Hide();
        
        // Sent as the last step, after the screen is hidden and the dialogue input mode is
        // released.
        simulationSystem.SendCommand(new CommandCampaignDialogueFinished());
    }
    /// <summary>
    /// Only the Campaign_Gameplay bank counts. The handler unsubscribes itself when that bank
    /// arrives, so it runs at most once per subscription.
    /// </summary>
    private void AudioBankLoaded(string identifier)
    {
        if(identifier != "Campaign_Gameplay") return;
        audioBanksLoaded = true;
        StaltaRioudioSystem.BankLoaded -= AudioBankLoaded;
    }
}
