/*
 * Shows an emote bubble for one character on the UI. SetEmoteGraphic loads the sprite, size and
 * offset from EmotesGraphicData, takes the background from the character's color data and fires
 * the animator triggers. LateUpdate then keeps the bubble over the point given to SetFollow.
 * HideEmote plays the "Hide" trigger either at once or after a delay. After
 * SubscribeToPickupItemEvent, a pickup by the same CharacterEntity hides the emote, and OnDestroy
 * releases that subscription.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Quantum;

#region Inspector Section
public partial class GameplayEmote : SRMonoBehaviour
{
    public RectTransform RectTransform;
    public StellarUIAnimator ContainerAnimator;
    public StellarUIAnimator EmoteGraphicAnimator;
    public EmotesGraphicData EmotesGraphicData;

    public GameObject ButtonIcon;
    public Image IconImage;
    public Key Key;

    public Image EmoteBackground;
    public Image EmoteSpriteSheet;
    public bool Subscribed;
}
#endregion

public partial class GameplayEmote
{
    public string CurrentEmoteID { get; set; }
    public bool IsActive { get; set; }
    public EntityRef CharacterEntity { get; set; }
    public string PlayerNickname { get; set; }

    private Coroutine hideEmoteCoroutine;
    private Transform followPoint;
    private Camera currentCamera;
    private RectTransform canvasRect;
    private DispatcherSubscription pickUpItemEvent;

    public float LocalPS5Offset;
    public float OnlinePS5Offset;

    public void SubscribeToPickupItemEvent()
    {
        // The handle is kept so OnDestroy can unsubscribe. Subscribed tells OnDestroy whether
        // there is anything to release.
        pickUpItemEvent = QuantumEvent.Subscribe<EventOnPickupItem>(listener: this, handler: OnPickupItem);
        Subscribed = true;
    }

    private void OnPickupItem(EventOnPickupItem callback)
    {
        // The event fires for every character, so only a pickup by the character this bubble
        // belongs to hides it.
        if (CharacterEntity != callback.Entity)
            return;

        HideEmote();
    }

    public void SetEmoteGraphic(EmoteData emoteData, CharacterHUD.CharacterColorData colorData = new(), bool isFloatingEmote = false)
    {
        // The object always ends up active. If it was active, the toggle deactivates it and clears
        // IsActive, and the check below turns it back on. If it was inactive, the toggle turns it
        // on.
        ToggleEmoteActive();

        if (!gameObject.activeSelf)
            gameObject.SetActive(true);

        EmoteGraphicsData data = EmotesGraphicData.GetEmoteGraphicData(emoteData.ID);

        CurrentEmoteID = emoteData.ID.Value;
        EmoteSpriteSheet.sprite = data.SpriteSheet;
        EmoteSpriteSheet.rectTransform.anchoredPosition = data.PositionOffset;
        EmoteSpriteSheet.rectTransform.sizeDelta = data.Size;
        EmoteBackground.sprite = colorData.EmoteBackground;

        EmoteGraphicAnimator.SetTrigger(data.EmoteID.Value);

        if (isFloatingEmote)
            ContainerAnimator.SetTrigger("Float");
        else
            ContainerAnimator.SetTrigger("Show");

        IsActive = true;
    }

    public void LateUpdate()
    {
        if (followPoint == null)
            return;

        Vector3 screenPoint = currentCamera.WorldToScreenPoint(followPoint.position);

        // A positive z means the point is in front of the camera. When the point is behind the
        // camera, the bubble keeps its last position.
        if (screenPoint.z > 0)
            RectTransform.position = screenPoint;
    }

    public void SetFollow(Transform followPoint, RectTransform canvasRect)
    {
        this.followPoint = followPoint;
        this.canvasRect = canvasRect;
        // LateUpdate uses this camera every frame. It does nothing until SetFollow has given it a
        // follow point.
        currentCamera = stellarCameraSystem.Camera;
    }

    public void InitializeAsPreviewEmote(EmoteData emoteData)
    {
        // Preview setup fills only the graphic and the key icon. It fires no animator triggers and
        // leaves IsActive unchanged.
        EmoteGraphicsData data = EmotesGraphicData.GetEmoteGraphicData(emoteData.ID);

        CurrentEmoteID = emoteData.ID.Value;
        EmoteSpriteSheet.sprite = data.SpriteSheet;
        EmoteSpriteSheet.rectTransform.anchoredPosition = data.PositionOffset;
        EmoteSpriteSheet.rectTransform.sizeDelta = data.Size;

        IconImage.sprite = stellarData.KeyboardIcons.GetIcon(Key, 1);
    }

    public void HideEmote(float time = 0)
    {
        if (hideEmoteCoroutine != null)
        {
            // A pending delayed hide is cancelled, so the newest call decides when the bubble
            // hides.
            StopCoroutine(hideEmoteCoroutine);
            hideEmoteCoroutine = null;
        }

        // A coroutine cannot start on an inactive object, so the emote is only marked inactive
        // here.
        if (!gameObject.activeInHierarchy)
        {
            IsActive = false;
            return;
        }

        if (time > 0)
        {
            hideEmoteCoroutine = StartCoroutine(HideEmoteWithDelay(time));
        }
        else
        {
            ContainerAnimator.SetTrigger("Hide");
            IsActive = false;
        }
    }

    IEnumerator HideEmoteWithDelay(float time)
    {
        yield return new WaitForSeconds(time);

        ContainerAnimator.SetTrigger("Hide");
        IsActive = false;
        // The coroutine clears its own handle so a later HideEmote does not stop a finished
        // coroutine.
        hideEmoteCoroutine = null;
    }

    public void ToggleEmoteActive()
    {
        if (gameObject.activeSelf)
            IsActive = false;

        gameObject.SetActive(!gameObject.activeSelf);
    }

    private void OnDestroy()
    {
        if (Subscribed)
        {
            QuantumEvent.Unsubscribe(pickUpItemEvent);
        }
    }
}
