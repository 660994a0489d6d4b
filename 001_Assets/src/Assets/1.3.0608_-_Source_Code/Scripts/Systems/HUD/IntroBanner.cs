/*
 * Fills one intro banner with a character's nickname, costume banner art and platform badge. It
 * then shows or hides the banner through animator triggers, which are ignored until the banner has
 * been filled.
 */
using Quantum;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.UI;

public class IntroBanner : SRMonoBehaviour
{
    public bool Initialized { get; set; }
    public StellarCharacter Character { get; set; }

    public TMP_Text UsernameText;
    public Image BannerCharacterIcon;
    public Animator Animator;

    public BadgePlatformIcon BadgePlatformIcon;

    public void Initialize(StellarCharacter character)
    {
        gameObject.SetActive(true);
        Character = character;

        CharacterDetails characterDetails = stellarData.CharactersDetails.GetCharacterDetails(character.CharacterID);
        StellarCharacterData characterData = stellarSimulationSystem.GetCharacter(character.Entity);

        UsernameText.text = uiManager.GetCharacterNickname(characterData);

        int costumeIndex = characterData.GameEntity.CostumeIndex;
        // The costume index on the character's entity picks the banner sprite, so it must fall
        // within that character's Costumes list.
        AssetReferenceSprite assetReferenceSprite = characterDetails.Costumes[costumeIndex].IntroBannerSprite;
        // The icon is assigned whenever the asynchronous load completes, not necessarily before
        // Initialize returns.
        stellarFileLoadingSystem.LoadSprite(assetReferenceSprite).Completed += (handle) =>
        {
            BannerCharacterIcon.sprite = (Sprite)handle.Result;
        };

        if (BadgePlatformIcon != null)
        {
            BadgePlatformIcon.SetWithNickname(characterData.StellarCharacter.Nickname);
        }

        Initialized = true;
    }

    public void ShowBanner()
    {
        if (!Initialized) return;
        Animator.SetTrigger("ShowBanner");
    }

    public void HideBanner()
    {
        if (!Initialized) return;
        Animator.SetTrigger("HideBanner");
    }

    /// <summary>
    /// Deactivates without clearing Initialized, so IntroBanners still treats this banner as used
    /// and will not fill it again.
    /// </summary>
    public void OnHideBannerAnimationEnd()
    {
        gameObject.SetActive(false);
    }
}
