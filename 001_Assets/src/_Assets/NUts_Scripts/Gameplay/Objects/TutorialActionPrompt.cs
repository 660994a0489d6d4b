/*
 * Each time the object is enabled, it fills the label with the localized text and sets the sprite
 * to the gameplay icon for Action from the UI icons manager.
 */
using UnityEngine;
using Quantum;
using TMPro;
using UnityEngine.Localization;

public class TutorialActionPrompt : SRMonoBehaviour
{
    public InputFlag Action;

    public LocalizedString LocalizedText;

    public TMP_Text ActionText;

    public SpriteRenderer ActionSprite;

    private void OnEnable()
    {
        ActionText.text = LocalizedText.GetLocalizedString();
        ActionSprite.sprite = stellarUISystem.IconsManager.GetGameplayIcon(Action);
    }
}
