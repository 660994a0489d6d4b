/*
 * Plays a campaign chapter's start or end cutscene as a series of full-screen image panels with
 * dialogue lines, then hands control to the chapter's match, the next chapter's cutscene or the
 * credits screen. Show calls PlayCutscene, which picks the cutscene from the campaign manager's
 * state and starts the LoadSprites coroutine. LoadSprites loads every panel sprite through
 * Addressables into a GUID-keyed pool, shows the first panel and only then clears LoadingSprites.
 * From then on UpdateScreen turns confirm clicks into either the next dialogue line or a
 * FadeCutscene coroutine, which swaps the two background images and opens the next panel.
 * EndCutscene releases the pool after a delay and routes to whatever comes next.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using TMPro;
using System.Collections;
using System.Collections.Generic;
using Quantum;

public class CampaignCutscenesMediaHUD : MainMenuScreen
{

    public Animator PanelAnimator;
    public Animator ScreenTextAnimator;
    public TMP_Text ScreenText;
    public TMP_Text ActTitleText;
    public Image Background1;
    public Image Background2;
    public CutsceneCharacterTextBox DialogueBox;
    public CampaignCutscenesData data;
    public PauseHoldBar CancelHoldBar;
    public RectTransform SwipeOutPositionLeft;
    public CampaignData CampaignData;
    /// <summary>
    /// Says which kind of cutscene is running. UpdateScreen ignores clicks while both flags are
    /// false. EndCutscene tests the start flag first, so the start flag wins when both are set
    /// after an end cutscene chains into the next chapter's start cutscene.
    /// </summary>
    private bool IsStartCutsceneActive = false;
    private bool IsEndCutsceneActive = false;
    private CampaignCutscene currentCutscene;
    /// <summary>
    /// Index into currentCutscene.Panels of the panel on screen; PlayCutscene resets it to 0 and it
    /// is advanced only at the end of FadeCutscene.
    /// </summary>
    private int currentPanelIndex = 0;
    /// <summary>
    /// Index of the dialogue line shown in the current panel. FadeCutscene sets it to -1 so the
    /// following increment yields 0. On a panel with no dialogues it stays at -1 or 0, and both
    /// count as the last line, since Count - 1 is -1.
    /// </summary>
    private int currentDialogueIndex = 0;
    /// <summary>
    /// Both flags are recomputed on every confirm click in UpdateScreen before anything reads them;
    /// both true means this click ends the cutscene.
    /// </summary>
    private bool isShowingLastPanel = false;
    private bool isShowingLastDialogue = false;
    private DataManager dataManager => GameManager.Instance.DataManager;
    protected SceneLoader sceneLoader => GameManager.Instance.SceneLoader;
    protected AudioManager audioManager => GameManager.Instance.AudioManager;
    protected MainMenu mainMenu => GameManager.Instance.UIManager.MainMenu;
    public PauseMenu PauseMenu;
    /// <summary>
    /// Tells FadeCutscene which image to treat as showing: true means Background1, false means
    /// Background2.
    /// </summary>
    private bool isBackground1;
    /// <summary>
    /// Stays true for the whole run of FadeCutscene; clicks are ignored and dialogue is not
    /// advanced while it is set.
    /// </summary>
    private bool inFade = false;
    /// <summary>
    /// Keeps the Addressables load handle beside its sprite so ClearLoadedSprites can release the
    /// handle later.
    /// </summary>
    public class SpriteAssetInfo
    {
        public AsyncOperationHandle<Sprite> LoadHandle;
        public Sprite Sprite;
    }

    /// <summary>
    /// Loaded panel sprites keyed by the AssetReference GUID string; LoadSprites fills it,
    /// DisplayLoadedSprite reads it and ClearLoadedSprites empties it.
    /// </summary>
    private Dictionary<object, SpriteAssetInfo> spritePool = new Dictionary<object, SpriteAssetInfo>();

    /// <summary>
    /// True for the start cutscene of an act's first chapter; drives the act-title states on
    /// PanelAnimator.
    /// </summary>
    private bool onActStart;
    /// <summary>
    /// Set when EndCutscene chains straight into another cutscene, so LoadSprites can fire the
    /// ResetEnd trigger on PanelAnimator.
    /// </summary>
    private bool fromCutscene = false;

    private bool playedScreenText = false;
    /// <summary>
    /// Seconds left before a panel without dialogue accepts a click. UpdateScreen counts it down,
    /// and it is only re-armed once it has reached zero.
    /// </summary>
    private float noDialogueTimer = 0f;
    private const float NO_DIALOGUE_DELAY = 1f;
    /// <summary>
    /// While true, UpdateScreen returns at once, so neither the timer nor input runs until
    /// LoadSprites has shown the first panel.
    /// </summary>
    private bool LoadingSprites;
    /// <summary>
    /// Hides the dialogue box and resets pause state before the screen appears. It then blocks
    /// input through LoadingSprites until the loading coroutine finishes; fromCutscene is cleared
    /// because this entry is not a chained cutscene.
    /// </summary>
    public override void Show()
    {
        DialogueBox.gameObject.SetActive(false);
        if(PauseMenu != null)
        {
            PauseMenu.Initialize();
        }
        base.Show();
        LoadingSprites = true;
        fromCutscene = false;
        PlayCutscene();
    }


    /// <summary>
    /// Places the target at fraction fadeSpeed of the way from Background2's position to
    /// SwipeOutPositionLeft. Vector2.Lerp clamps the fraction to 0..1, so 0.5 puts it halfway and
    /// any value above 1 puts it at the end point.
    /// </summary>
    public void FadeSwipe(UnityEngine.UI.Image Image, float fadeSpeed)
    {
        Image.rectTransform.anchoredPosition = Vector2.Lerp(Background2.rectTransform.anchoredPosition, SwipeOutPositionLeft.anchoredPosition, fadeSpeed);
    }

    public void FadeSwipe(TMP_Text Text, float fadeSpeed)
    {
        Text.rectTransform.anchoredPosition = Vector2.Lerp(Background2.rectTransform.anchoredPosition, SwipeOutPositionLeft.anchoredPosition, fadeSpeed);
    }

    /// <summary>
    /// Moves alpha one frame's step toward targetAlpha, where the step is deltaTime / fadeSpeed, so
    /// fadeSpeed is the number of seconds for a full 0-to-1 change. With fadeSpeed 2 at 60 fps,
    /// each frame moves 1/120. A zero fadeSpeed gives an infinite step, so the target is reached at
    /// once. Callers repeat the call once per frame until the target is hit.
    /// </summary>
    public void FadeAlpha(UnityEngine.UI.Image Image, float fadeSpeed, float targetAlpha)
    {
        Color transparency = Image.color;
        transparency.a = Mathf.MoveTowards(transparency.a, targetAlpha, ((1 / fadeSpeed) * Time.deltaTime));
        Image.color = transparency;
    }
    public void FadeAlpha(TMP_Text Text, float fadeSpeed, float targetAlpha)
    {
        Color transparency = Text.color;
        transparency.a = Mathf.MoveTowards(transparency.a, targetAlpha, ((1 / fadeSpeed) * Time.deltaTime));
        Text.color = transparency;
    }

    /// <summary>
    /// Uses the same per-frame step as FadeAlpha but drives the red, green and blue channels toward
    /// 0 and leaves alpha alone, so a white image reaches black after fadeSpeed seconds.
    /// </summary>
    public void FadeBlack(UnityEngine.UI.Image Image, float fadeSpeed)
    {
        Color color = Image.color;
        color.r = Mathf.MoveTowards(color.r, 0f, ((1 / fadeSpeed) * Time.deltaTime));
        color.g = Mathf.MoveTowards(color.g, 0f, ((1 / fadeSpeed) * Time.deltaTime));
        color.b = Mathf.MoveTowards(color.b, 0f, ((1 / fadeSpeed) * Time.deltaTime));
        Image.color = color;
    }
    public void FadeBlack(TMP_Text Text, float fadeSpeed)
    {
        Color color = Text.color;
        color.r = Mathf.MoveTowards(color.r, 0f, ((1 / fadeSpeed) * Time.deltaTime));
        color.g = Mathf.MoveTowards(color.g, 0f, ((1 / fadeSpeed) * Time.deltaTime));
        color.b = Mathf.MoveTowards(color.b, 0f, ((1 / fadeSpeed) * Time.deltaTime));
        Text.color = color;
    }

    /// <summary>
    /// Mirror of FadeBlack that drives each color channel toward 1, used to bring a panel back up
    /// out of black.
    /// </summary>
    public void FadeFromBlack(UnityEngine.UI.Image Image, float fadeSpeed)
    {
        Color color = Image.color;
        color.r = Mathf.MoveTowards(color.r, 1f, ((1 / fadeSpeed) * Time.deltaTime));
        color.g = Mathf.MoveTowards(color.g, 1f, ((1 / fadeSpeed) * Time.deltaTime));
        color.b = Mathf.MoveTowards(color.b, 1f, ((1 / fadeSpeed) * Time.deltaTime));
        Image.color = color;
    }
    public void FadeFromBlack(TMP_Text Text, float fadeSpeed)
    {
        Color color = Text.color;
        color.r = Mathf.MoveTowards(color.r, 1f, ((1 / fadeSpeed) * Time.deltaTime));
        color.g = Mathf.MoveTowards(color.g, 1f, ((1 / fadeSpeed) * Time.deltaTime));
        color.b = Mathf.MoveTowards(color.b, 1f, ((1 / fadeSpeed) * Time.deltaTime));
        Text.color = color;
    }

    /// <summary>
    /// Hides the image by zeroing alpha only, keeping its color and sprite so a later fade can
    /// bring it back.
    /// </summary>
    public void SetInvisible(UnityEngine.UI.Image image)
    {
        Color color = image.color;
        color.a = 0f;
        image.color = color;
    }

    public void SetInvisible(TMP_Text Text)
    {
        Color color = Text.color;
        color.a = 0f;
        Text.color = color;
    }
    /// <summary>
    /// Moves from the current panel to the next one; Previous is the image treated as showing and
    /// Next is the other one. It needs a following panel to exist, which UpdateScreen ensures by
    /// starting it only when the current panel is not the last. The current panel's Transition
    /// picks the effect and its FadeSpeed sets the timing. Afterwards the panel index advances and
    /// the new panel's audio and its first dialogue or timer are started.
    /// </summary>
    private IEnumerator FadeCutscene(UnityEngine.UI.Image Previous, UnityEngine.UI.Image Next)
    {
        // Set before the first yield, so it is already true when StartCoroutine returns to
        // UpdateScreen, which then skips its own dialogue step.
        inFade = true;
        Panel panel = currentCutscene.Panels[currentPanelIndex];
        Panel nextPanel = currentCutscene.Panels[currentPanelIndex+1];

        // A previous SwipeLeft leaves Background1 parked at the swipe-out point; snapping it back
        // onto Background2 realigns the two images.
        if (Background1.rectTransform.anchoredPosition != Background2.rectTransform.anchoredPosition)
        {
            Background1.rectTransform.anchoredPosition = Background2.rectTransform.anchoredPosition;
        }
        if(panel.Transition == Transition.FadeInto)
        {
            // In both branches only Background1's alpha is animated. When Background1 is showing,
            // it fades out over the already opaque Next; otherwise it fades in as Next over
            // Previous.
            if(isBackground1)
            {
                Next.sprite = DisplayLoadedSprite(nextPanel.SpriteReference);
                Next.color = Color.white;
                while (Previous.color.a > 0)
                {
                    if (panel.hasScreenText)
                    {
                        FadeAlpha(ScreenText, panel.FadeSpeed, 0f);
                    }
                    FadeAlpha(Previous, panel.FadeSpeed, 0f);
                    yield return null;
                }
                // If Previous was Background1 the flag becomes false, so the next transition
                // treats Background2 as showing.
                isBackground1 = Previous != Background1;
            }
            else
            {
                Next.sprite = DisplayLoadedSprite(nextPanel.SpriteReference);
                while (Next.color.a < 1)
                {
                    FadeAlpha(Next, panel.FadeSpeed, 1);
                    yield return null;
                }
                isBackground1 = Previous != Background1;

            }
            
        }
        else if(panel.Transition == Transition.FadeBlack)
        {
            // Darkens the outgoing image and the screen text to black, then cuts to the next
            // sprite at full color in a single step.
            while (Previous.color != Color.black)
            {
                FadeBlack(Previous, panel.FadeSpeed);
                if (panel.hasScreenText)
                {
                    FadeBlack(ScreenText, panel.FadeSpeed);
                }
                yield return null;
            }

            Next.sprite = DisplayLoadedSprite(nextPanel.SpriteReference);
            Next.color = Color.white;
            SetInvisible(Previous);
            isBackground1 = Previous != Background1;
        }
        else if(panel.Transition == Transition.FadeBlackInto)
        {
            // Darkens the outgoing image to black, swaps in the next sprite also at black, then
            // brightens it back to white; each phase takes about FadeSpeed seconds.
            while (Previous.color != Color.black)
            {
                FadeBlack(Previous, panel.FadeSpeed);
                if (panel.hasScreenText)
                {
                    FadeBlack(ScreenText, panel.FadeSpeed);
                }
                yield return null;
            }

            Next.sprite = DisplayLoadedSprite(nextPanel.SpriteReference);
            Next.color = Color.black;
            SetInvisible(Previous);
            while (Next.color != Color.white)
            {
                FadeFromBlack(Next, panel.FadeSpeed);
                yield return null;
            }
            isBackground1 = Previous != Background1;
        }
        else if(panel.Transition == Transition.SwipeLeft)
        {
            // Loads Background1 with the current sprite and Background2 with the next one.
            // Background1 then slides from Background2's position to the swipe-out point over
            // FadeSpeed seconds, uncovering Background2.
            Next.color = Color.white;
            Previous.color = Color.white;
            Background1.sprite = DisplayLoadedSprite(panel.SpriteReference);
            Background2.sprite = DisplayLoadedSprite(nextPanel.SpriteReference);

            {
                float duration = panel.FadeSpeed;
                float elapsed = 0;

                while (elapsed < duration)
                {
                    elapsed += Time.deltaTime;
                    // Progress is linear: with FadeSpeed 0.5, after 0.25 s t is 0.5 and
                    // Background1 is halfway out.
                    float t = elapsed / duration;

                    FadeSwipe(Background1, t);
                    if (panel.hasScreenText)
                    {
                        FadeSwipe(ScreenText, panel.FadeSpeed);
                    }
                    yield return null;
                }

                // Background2 ends up as the visible image whatever the earlier state was, hence
                // the fixed false.
                SetInvisible(Background1);
                isBackground1 = false;
            }
        }
        else
        {
            // Any other Transition cuts instantly; the single yield keeps inFade true for one
            // frame.
            Next.sprite = DisplayLoadedSprite(nextPanel.SpriteReference);
            Next.color = Color.white;
            SetInvisible(Previous);
            if (panel.hasScreenText)
            {
                SetInvisible(ScreenText);
            }
            isBackground1 = Previous != Background1;
            yield return null;
        }
        if (panel.hasScreenText)
        {
            ScreenTextAnimator.SetTrigger("ToWait");
        }
        // Index -1 lets the dialogue step below increment to the new panel's first line, index 0.
        currentPanelIndex++;
        currentDialogueIndex = -1;
        panel = currentCutscene.Panels[currentPanelIndex];
        //Handle Sounds
        if (!panel.MusicEventID.IsEmpty())
        {
            audioSystem.PlayMusic(panel.MusicEventID.Value, panel.StopPreviousMusicEvent);

        }
        if (!panel.PanelSFX.IsEmpty())
        {
            audioSystem.PlaySFX(AudioInstanceCategoryID.UI, panel.PanelSFX.Value, 0, 0f, 0, false);
        }
        // isShowingLastPanel was false when this fade was started, so this branch runs after every
        // transition.
        if (!isShowingLastPanel || !isShowingLastDialogue)
        {
            //Handle Dialogue
            if (panel.CutsceneDialogues.Count > 0)
            {
                currentDialogueIndex++;
                panel = currentCutscene.Panels[currentPanelIndex];
                CutsceneDialogue dialogue = panel.CutsceneDialogues[currentDialogueIndex];
                {
                    HashString character = dialogue.Character;
                    string text = dialogue.Text.GetLocalizedString();
                    DialogueBox.gameObject.SetActive(true);
                    DialogueBox.ShowBoxData(character, text, dialogue.VODialogue, dialogue.MusicParameter, false);
                    StartCoroutine(DialogueBox.ShowBox(!character.IsEmpty()));
                }
            }
            else
            {
                // A panel without dialogue gets a one-second wait, or waits ScreenTextDuration
                // while its screen text fades in if it has one. Clicks are held off until the
                // timer runs out.
                if(noDialogueTimer <=0f)
                {
                    if (!panel.hasScreenText)
                    {
                        noDialogueTimer = NO_DIALOGUE_DELAY;
                    }
                    else
                    {
                        noDialogueTimer = panel.ScreenTextDuration;
                        ScreenText.text = panel.ScreenText.GetLocalizedString();
                        ScreenTextAnimator.SetTrigger("FadeIn");
                    }
                }
                StartCoroutine(DialogueBox.ShowButtonsOnly(noDialogueTimer));
            }
        }
        // Cleared only after the next panel is fully set up, so clicks are ignored during the
        // whole transition.
        inFade = false;
    }

    /// <summary>
    /// Fires the screen-text fade-in trigger and then only waits TimeUp seconds.
    /// </summary>
    private IEnumerator AnimateScreenText(float TimeUp)
    {
        ScreenTextAnimator.SetTrigger("FadeIn");
        yield return new WaitForSeconds(TimeUp);
    }

    /// <summary>
    /// Drives input once per frame. The no-dialogue timer keeps counting while paused, but clicks
    /// and the cancel hold bar are read only when not paused. A click is first spent on the
    /// dialogue box. It is ignored while the box's layer-0 animation is below normalized time 1,
    /// while the timer is positive or while a fade runs. If text is still being typed, the click
    /// skips the typing. Only after these checks does a click advance a line, start a panel
    /// transition or end the cutscene.
    /// </summary>
    public override void UpdateScreen()
    {
        base.UpdateScreen();

        if(LoadingSprites)
        {
            return;
        }
        if(noDialogueTimer >0f)
        {
            noDialogueTimer -= Time.deltaTime;
        }

        if (this.PauseMenu.PauseActive)
        {
            return;
        }
        if (inputSystem.GetUIInputDown(UIKey.Confirm, "", false) || inputSystem.IsMouseLeftClickPressed())
        {
            // Example: with 3 dialogues, clicks at index 0 and 1 advance to the next line, and the
            // click at index 2 (2 >= 2) moves to the next panel or ends the cutscene.
            isShowingLastDialogue = currentDialogueIndex >= (currentCutscene.Panels[currentPanelIndex].CutsceneDialogues.Count - 1);
            isShowingLastPanel = currentPanelIndex >= (currentCutscene.Panels.Count - 1);
            if(IsStartCutsceneActive || IsEndCutsceneActive)
            {
                Animator dialogueAnimator = DialogueBox.GetComponent<Animator>();
                AnimatorStateInfo stateInfo = dialogueAnimator.GetCurrentAnimatorStateInfo(0);

                if (DialogueBox.gameObject.activeInHierarchy && stateInfo.normalizedTime < 1.0f)
                {
                    return;
                }
                else if (DialogueBox.IsTyping)
                {
                    DialogueBox.Skip();
                    return;
                }
                else if(noDialogueTimer >0f)
                {
                    return;
                }
                else if (inFade)
                {
                    return;
                }
                else
                {
                    //click sound
                    audioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/Dialogue_Next", 0, 0f, 0, false);
                    GameObjectUtils.Hide(DialogueBox);

                    // On the last line, the last panel ends the cutscene; otherwise the next panel
                    // starts, with the image treated as showing passed as Previous.
                    if (isShowingLastDialogue)
                    {
                        if (isShowingLastPanel)
                        {
                            if (currentCutscene.Panels[currentPanelIndex].hasScreenText)
                            {
                                ScreenTextAnimator.SetTrigger("ToWait");
                            }
                            EndCutscene();
                        }
                        else
                        {
                            if (onActStart)
                            {
                                // Fired on each panel change during an act's opening cutscene.
                                PanelAnimator.SetTrigger("ToChapter");
                            }
                            if (isBackground1)
                            {
                                StartCoroutine(FadeCutscene(Background1, Background2));
                            }
                            else
                            {
                                StartCoroutine(FadeCutscene(Background2, Background1));
                            }
                        }
                    }
                    if (!isShowingLastPanel || !isShowingLastDialogue)
                    {
                        // If a fade was just started, inFade is already true, so this step is
                        // skipped and FadeCutscene shows the new panel's first line itself;
                        // otherwise the next line of the same panel is shown.
                        if (!inFade)
                        {
                            Panel panel = currentCutscene.Panels[currentPanelIndex];
                            //Handle Dialogue
                            if (panel.CutsceneDialogues.Count > 0)
                            {
                                currentDialogueIndex++;
                                CutsceneDialogue dialogue = panel.CutsceneDialogues[currentDialogueIndex];

                                HashString character = dialogue.Character;
                                string text = dialogue.Text.GetLocalizedString();
                                DialogueBox.gameObject.SetActive(true);
                                DialogueBox.ShowBoxData(character, text, dialogue.VODialogue, dialogue.MusicParameter, false);
                                StartCoroutine(DialogueBox.ShowBox(!character.IsEmpty()));
                            }
                            else
                            {
                                if(noDialogueTimer <=0f)
                                {
                                    if (!panel.hasScreenText)
                                    {
                                        noDialogueTimer = NO_DIALOGUE_DELAY;
                                    }
                                    else
                                    {
                                        noDialogueTimer = panel.ScreenTextDuration;
                                        ScreenText.text = panel.ScreenText.GetLocalizedString();
                                        ScreenTextAnimator.SetTrigger("FadeIn");
                                    }
                                }
                                StartCoroutine(DialogueBox.ShowButtonsOnly(noDialogueTimer));

                            }
                        }
                    }
                }
            }
        }
        // Holding the cancel bar calls EndCutscene directly and skips any remaining panels. This
        // check is not reached on frames where the click handling above returned early.
        if (CancelHoldBar.CheckHoldBar())
        {
            EndCutscene();
        }
    }

    /// <summary>
    /// Returns the pooled sprite for the reference's GUID, or null when it was never loaded or its
    /// load failed; it never starts a load.
    /// </summary>
    public Sprite DisplayLoadedSprite(AssetReference targetReference)
    {

        string targetGUID = targetReference.AssetGUID;
        if (spritePool.TryGetValue(targetGUID, out SpriteAssetInfo spriteAssetInfo))
        {
            Sprite unitSprite = spriteAssetInfo.Sprite;
            return unitSprite;
        }
        return null;
    }

    /// <summary>
    /// Runs once per cutscene start. Sprites are loaded one after another, waiting on each handle;
    /// only successful loads enter the pool, and panels that share an asset load it once. Then the
    /// first panel is shown on Background1 with its title, audio and first dialogue or timer.
    /// Finally the loading screen is hidden and LoadingSprites is cleared so UpdateScreen can take
    /// input.
    /// </summary>
    private IEnumerator LoadSprites()
    {
        bool isFirstChapter = dataManager.CampaignManager.ActiveChapterIndex == 0;
        bool onStartCutscene = dataManager.CampaignManager.CurrentOnStart;
        // Only the start cutscene of an act's first chapter counts as an act opening.
        onActStart = isFirstChapter && onStartCutscene;
        PanelAnimator.SetBool("ActStart", onActStart);
        if(onActStart && fromCutscene)
        {
            PanelAnimator.SetTrigger("ResetEnd");
        }
        foreach (Panel panel in currentCutscene.Panels)
        {
            string guid = panel.SpriteReference.AssetGUID;

            if (panel.SpriteReference != null &&
                !spritePool.ContainsKey(panel.SpriteReference.AssetGUID) &&
                !spritePool.ContainsKey(guid))
            {
                AsyncOperationHandle<Sprite> handle = Addressables.LoadAssetAsync<Sprite>(panel.SpriteReference);
                yield return handle;

                if (handle.Status == AsyncOperationStatus.Succeeded)
                {
                    spritePool.Add(guid, new SpriteAssetInfo
                    {
                        Sprite = handle.Result,
                        LoadHandle = handle
                    });
                }
            }
        }
        Panel firstPanel = currentCutscene.Panels[currentPanelIndex];

        Background1.sprite = DisplayLoadedSprite(firstPanel.SpriteReference);
        isBackground1 = true;

        onActStart = isFirstChapter && onStartCutscene;

        if(onActStart)
        {
            int actIndex = dataManager.CampaignManager.ActiveActIndex;
            ActTitleText.text = this.CampaignData.Acts[actIndex].LocalizedName.GetLocalizedString();

        }
        PanelAnimator.SetBool("ActStart", onActStart);
        PanelAnimator.enabled = true;
        GameManager.Instance.UIManager.LoadingUIManager.HideLoadingScreen(false, 0f);
        if (!firstPanel.MusicEventID.IsEmpty())
        {
            audioSystem.PlayMusic(firstPanel.MusicEventID.Value, firstPanel.StopPreviousMusicEvent);

        }
        if (!firstPanel.PanelSFX.IsEmpty())
        {
            audioSystem.PlaySFX(AudioInstanceCategoryID.UI, firstPanel.PanelSFX.Value, 0, 0f, 0, false);
        }
        if (firstPanel.CutsceneDialogues.Count > 0)
        {
            // currentDialogueIndex is still 0 here, as reset by PlayCutscene.
            CutsceneDialogue dialogue = firstPanel.CutsceneDialogues[currentDialogueIndex];

            HashString character = dialogue.Character;
            string text = dialogue.Text.GetLocalizedString();
            DialogueBox.gameObject.SetActive(true);
            DialogueBox.ShowBoxData(character, text, dialogue.VODialogue, dialogue.MusicParameter, true);
            StartCoroutine(DialogueBox.ShowBox(!character.IsEmpty()));
        }
        else
        {
            
            if(noDialogueTimer <=0f)
            {
                if (!firstPanel.hasScreenText)
                {
                    noDialogueTimer = NO_DIALOGUE_DELAY;
                }
                else
                {
                    noDialogueTimer = firstPanel.ScreenTextDuration;
                    ScreenText.text = firstPanel.ScreenText.GetLocalizedString();
                    ScreenTextAnimator.SetTrigger("FadeIn");
                }
            }
            StartCoroutine(DialogueBox.ShowButtonsOnly(noDialogueTimer));
        }
        LoadingSprites = false;
        // Fired after LoadingSprites is cleared, once the first panel is in place.
        if(onActStart)
        {
            PanelAnimator.SetTrigger("ToActShow");
        }
    }
    /// <summary>
    /// Resets the panel and dialogue indexes, silences music and switches input to UI, then uses
    /// CurrentOnStart to pick the active chapter's start or end cutscene. An empty cutscene ID goes
    /// straight to EndCutscene with the matching flag already set, so a chapter with no start
    /// cutscene jumps into its match.
    /// </summary>
    public void PlayCutscene()
    {
        Background1.color = Color.white;
        Background1.color = Color.white;
        dataManager.CampaignManager.IsOnCutscene = true;
        audioSystem.StopAllMusic();
        currentPanelIndex = 0;
        currentDialogueIndex = 0;
        inputSystem.CurrentContext = InputContext.UI;
        if (dataManager.CampaignManager.CurrentOnStart)
        {
            IsStartCutsceneActive = true;
            if (!dataManager.CampaignManager.ActiveChapter.StartCutsceneID.IsEmpty())
            {
                currentCutscene = GetCutsecene(dataManager.CampaignManager.ActiveChapter.StartCutsceneID, true);
                StartCoroutine(LoadSprites());
            }
            else
            {
                EndCutscene();
            }
        }
        else
        {
            IsEndCutsceneActive = true;
            if (!dataManager.CampaignManager.ActiveChapter.EndCutsceneID.IsEmpty())
            {
                Debug.Log("play end cutscene");
                currentCutscene = GetCutsecene(dataManager.CampaignManager.ActiveChapter.EndCutsceneID, false);

                StartCoroutine(LoadSprites());
            }
            else
            {
                EndCutscene();
            }
        }
    }
    /// <summary>
    /// Detaches both background sprites before releasing every pooled load handle, so no image
    /// keeps showing a released sprite. The pool is emptied so the next LoadSprites loads afresh;
    /// on an empty pool only the two sprite fields are cleared.
    /// </summary>
    public void ClearLoadedSprites()
    {
        Background1.sprite = null;
        Background2.sprite = null;

        foreach (SpriteAssetInfo info in spritePool.Values)
        {
            if (info != null)
            {
                Addressables.Release(info.LoadHandle);
                info.Sprite = null;
            }
        }

        spritePool.Clear();
    }
    /// <summary>
    /// Waits half a second behind the loading screen that EndCutscene has just shown, then rewinds
    /// ScreenTextAnimator to its default state and releases the sprites. When one cutscene chains
    /// into another, this finishes before PlayCutsceneWithDelay's one-second wait ends, so the pool
    /// is cleared before the next load fills it.
    /// </summary>
    private IEnumerator DelayClearSprites()
    {
        yield return new WaitForSeconds(.5f); // wait for half a second
        ScreenTextAnimator.Rebind();
        ScreenTextAnimator.Update(0f);
        ClearLoadedSprites();
    }
    /// <summary>
    /// Stops all audio, covers the screen with the loading screen and schedules sprite cleanup,
    /// then routes on the active flag. After a start cutscene it launches the chapter's match.
    /// After an end cutscene it either opens the credits following the final cutscene, or advances
    /// to the next chapter and plays that chapter's start cutscene or launches its match.
    /// </summary>
    private void EndCutscene()
    {
        audioSystem.StopAllMusic();
        audioSystem.StopAllSFX();

        GameManager.Instance.UIManager.LoadingUIManager.ShowLoadingScreen(false);
        StartCoroutine(DelayClearSprites());

        if (IsStartCutsceneActive)
        {
            IsStartCutsceneActive = false;
            //start match

            List<StellarPlayer> playerList = StellarPlayer.GetOnePlayerList(dataManager.CampaignManager.ActiveChapter.PlayerCharacter, 0);

            List<CharacterSpawnData> botList = new List<CharacterSpawnData>();
            foreach (CampaignChapterData.CampaignNPCData data in dataManager.CampaignManager.ActiveChapter.ChapterNPCs)
            {
                // Each NPC uses the chosen difficulty unless its override is enabled and an entry
                // matches that difficulty, in which case the first match wins. Example: selected 2
                // with entries 1→0 and 2→3 gives 3; with no matching entry it stays 2.
                int CPUDifficulty = dataManager.CampaignManager.SelectedDifficulty;
                if(data.ApplyDifficultyOverride)
                {
                    foreach(CampaignChapterData.NPCDifficultyData p in data.Difficulties)
                    {
                        if(dataManager.CampaignManager.SelectedDifficulty == (int)p.SelectedDifficulty)
                        {
                            CPUDifficulty = (int)p.OverrideDifficulty;
                            break;
                        }
                    }
                }
                botList.Add(dataManager.CampaignManager.SetCPUData(data.CharacterID, CPUDifficulty));
            }
            HashString stageID = dataManager.CampaignManager.ActiveChapter.StageID;
            string layoutID = dataManager.CampaignManager.ActiveChapter.LayoutID;
            HashString gameModeID = dataManager.CampaignManager.ActiveChapter.GameModeID;
            dataManager.CampaignManager.CurrentIsRestart = false;
            dataManager.StellarSystem.MatchData.MatchRules.GameMode = gameModeID;
            inputSystem.CurrentContext = InputContext.Gameplay;
            dataManager.CampaignManager.IsOnCutscene = false;
            sceneLoader.LoadLevel(playerList, botList, stageID, layoutID, gameModeID);
        }
        else if (IsEndCutsceneActive)
        {
            // Compared with the FinalCutscene ID from the cutscene data; only that end cutscene
            // leads to the credits.
            if(dataManager.CampaignManager.ActiveChapter.EndCutsceneID == data.FinalCutscene)
            {
                dataManager.CampaignManager.FromCampaign = true;
                dataManager.CampaignManager.IsOnCutscene = false;
                GameManager.Instance.UIManager.LoadingUIManager.HideLoadingScreen(true,0f);
                audioManager.StellarSystem.PlayMusic("event:/Music/MainMenuTheme", true);
                mainMenu.ChangeScreen("CreditsScreen", "", false);
            }
            else
            {
                dataManager.CampaignManager.IsOnCutscene = false;
                // Advances within the act, otherwise to chapter 0 of the next act. Example: in an
                // act of 4 chapters, index 3 fails 3 < 3 and moves to the next act. At the last
                // chapter of the last act neither index changes.
                if (dataManager.CampaignManager.ActiveChapterIndex < (this.CampaignData.Acts[dataManager.CampaignManager.ActiveActIndex].Chapters.Length - 1))
                {
                    dataManager.CampaignManager.ActiveChapterIndex++;
                }
                else if (dataManager.CampaignManager.ActiveActIndex < (this.CampaignData.Acts.Count - 1))
                {
                    dataManager.CampaignManager.ActiveActIndex++;
                    dataManager.CampaignManager.ActiveChapterIndex = 0;
                }
                GameObjectUtils.Hide(DialogueBox);
                dataManager.CampaignManager.ActiveChapter = this.CampaignData.Acts[dataManager.CampaignManager.ActiveActIndex].Chapters[dataManager.CampaignManager.ActiveChapterIndex];

                dataManager.CampaignManager.CurrentIsRestart = false;
                // A non-empty start cutscene ID repeats the Show preparation here and plays that
                // cutscene after one second, with fromCutscene marking it as a chained start.
                if (dataManager.CampaignManager.ActiveChapter.StartCutsceneID.Value != "")
                {
                    
                    dataManager.CampaignManager.CurrentOnStart = true;
                    DialogueBox.gameObject.SetActive(false);
                    if(PauseMenu != null)
                    {
                        PauseMenu.Initialize();
                    }
                    LoadingSprites = true;
                    fromCutscene = true;
                    StartCoroutine(PlayCutsceneWithDelay(1f));
                }
                else
                {
                    // With no start cutscene, builds the same player and bot lists as the start
                    // branch, loads the match directly and hides this screen.
                    List<StellarPlayer> playerList = StellarPlayer.GetOnePlayerList(dataManager.CampaignManager.ActiveChapter.PlayerCharacter, 0);

                    List<CharacterSpawnData> botList = new List<CharacterSpawnData>();
                    foreach (CampaignChapterData.CampaignNPCData data in dataManager.CampaignManager.ActiveChapter.ChapterNPCs)
                    {
                        int CPUDifficulty = dataManager.CampaignManager.SelectedDifficulty;
                        if (data.ApplyDifficultyOverride)
                        {
                            foreach (CampaignChapterData.NPCDifficultyData p in data.Difficulties)
                            {
                                if (dataManager.CampaignManager.SelectedDifficulty == (int)p.SelectedDifficulty)
                                {
                                    CPUDifficulty = (int)p.OverrideDifficulty;
                                    break;
                                }
                            }
                        }
                        botList.Add(dataManager.CampaignManager.SetCPUData(data.CharacterID, CPUDifficulty));
                    }
                    HashString stageID = dataManager.CampaignManager.ActiveChapter.StageID;
                    string layoutID = dataManager.CampaignManager.ActiveChapter.LayoutID;
                    HashString gameModeID = dataManager.CampaignManager.ActiveChapter.GameModeID;
                    dataManager.CampaignManager.CurrentIsRestart = false;
                    dataManager.StellarSystem.MatchData.MatchRules.GameMode = gameModeID;
                    sceneLoader.LoadLevel(playerList, botList, stageID, layoutID, gameModeID);
                    Hide();
                }
            }
        }
    }

    private IEnumerator PlayCutsceneWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        PlayCutscene();
    }

    /// <summary>
    /// Searches the start or end cutscene list in order for the first entry with the given ID;
    /// returns null when none matches.
    /// </summary>
    public CampaignCutscene GetCutsecene(HashString cutsceneID, bool isStart)
    {
        List<CampaignCutscene> CutSceneList = new List<CampaignCutscene>();
        if (isStart)
        {
            CutSceneList = data.StartCutscenes;
        }
        else
        {
            CutSceneList = data.EndCutscenes;
        }
        foreach (CampaignCutscene cutscene in CutSceneList)
        {
            if (cutscene.CampaignCutsceneID == cutsceneID)
            {
                return cutscene;
            }
        }

        return null;
    }

    /// <summary>
    /// Releases any load handles still in the pool when the screen object is destroyed.
    /// </summary>
    public void OnDestroy()
    {
        ClearLoadedSprites();
    }
}
