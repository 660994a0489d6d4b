/*
 * Drives one badge slot on the online character-select screen, showing one of four layouts: a real
 * player, a CPU player, a filled CPU slot or a tip. Each Set...Data method first calls
 * SetBadgeType to switch layouts and then fills that layout's widgets. Real and CPU players
 * request a character render through the static FileLoadingManager.CharacterRenderLoaded event,
 * keyed by player name. Customization visuals are cached by their serialized string, and Disable
 * clears that cache so the next assignment repaints.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectOnlineBadge : SRMonoBehaviour
{
    public enum OnlineBadgeType
    {
        RealPlayer,
        CPUPlayer,
        FilledCPUPlayer,
        Tip
    }

    [Header("Real Player")]
    public GameObject RealPlayerContainer;
    public TMP_Text PlayerNameText;
    public TMP_Text PlayerNameTextShadow;
    public TMP_Text PlayerTitleText;
    public TMP_Text PlayerTitleTextShadow;
    public Image PlayerIconIcon;
    public Image CharacterIcon;
    public Image BadgeBackground;
    public Image CharacterBackground;
    public Color CharacterBackgroundReadyColor;
    public Color CharacterBackgroundNotReadyColor;
    public Sprite CharacterRandomSprite;
    public CharacterSelectCharacterSpawner CharacterSpawner;
    public BadgePlatformIcon BadgePlatformIcon;
    public UINavigationElement uiNavigationElement;

    /// <summary>
    /// Besides being displayed, this is the operation ID that the render-loaded handlers compare
    /// against to pick out their own sprite.
    /// </summary>
    private string playerName;

    /// <summary>
    /// Serialized form of the last customization applied to the title, background and icon. Disable
    /// resets it to an empty string so the next call applies them again.
    /// </summary>
    private string currentPlayerCustomization;

    private string playerID;

    public PlayerListOptions playerListOptions;

    public SavedPlayerData savedPlayerData;

    [Header("CPU Player")]
    public GameObject CPUPlayerContainer;
    public TextProxy CPUPlayerName;
    public Image CPUPlayerCharacterImage;

    [Header("Filled CPU Player")]
    public GameObject FilledCPUPlayerContainer;

    [Header("Tip")]
    public GameObject TipContainer;
    public TextProxy TipText;

    private OnlineBadgeType badgeType;

    /// <summary>
    /// If the options panel is already open, it is hidden and navigation is returned to the badge
    /// first. It then reopens only when at least one option is enabled, so calling this on an open
    /// panel rebuilds it rather than closing it.
    /// </summary>
    public void OpenProfileOptions()
    {
        if (playerListOptions.gameObject.activeSelf)
        {
            playerListOptions.HideOptions();
            HideProfileOptions();
        }

        if (playerListOptions.IsAnyEnabled())
        {
            playerListOptions.gameObject.SetActive(true);
            playerListOptions.Navigator.EnableNavigation(true);
        }
    }
    public void HideProfileOptions()
    {
        uiNavigationElement.UINavigator.EnableNavigation(true);
    }

    /// <summary>
    /// All four containers are hidden before the matching one is shown, so switching types never
    /// leaves two layouts visible at once.
    /// </summary>
    public void SetBadgeType(OnlineBadgeType newBadgeType)
    {
        badgeType = newBadgeType;

        RealPlayerContainer.SetActive(false);
        CPUPlayerContainer.SetActive(false);
        FilledCPUPlayerContainer.SetActive(false);
        TipContainer.SetActive(false);


        switch (badgeType)
        {
            case OnlineBadgeType.RealPlayer:
                RealPlayerContainer.SetActive(true);
                break;
            case OnlineBadgeType.CPUPlayer:
                CPUPlayerContainer.SetActive(true);
                break;
            case OnlineBadgeType.FilledCPUPlayer:
                FilledCPUPlayerContainer.SetActive(true);
                break;
            case OnlineBadgeType.Tip:
                TipContainer.SetActive(true);
                break;
        }
    }

    public void SetRealPlayerData(string playerName, int characterID, int costume, bool randomCharacter, bool ready, PlayerCustomization playerCustomization, GamePlatform platform, string playerID)
    {
        SetBadgeType(OnlineBadgeType.RealPlayer);
        this.playerName = playerName;
        PlayerNameText.text = playerName;
        PlayerNameTextShadow.text = playerName;

        if(BadgePlatformIcon != null)
        {
            BadgePlatformIcon.SetPlatform(platform);
        }

        this.playerID = playerID;
        savedPlayerData.ID = playerID;
        savedPlayerData.PlayerName = playerName;
        savedPlayerData.PlayerCustomization = playerCustomization;
        savedPlayerData.Platform = platform;
        // The same savedPlayerData instance is overwritten on every call and always marked as not
        // local before it is passed to the options list.
        savedPlayerData.IsLocalPlayer = false;
        playerListOptions.SetOptions(savedPlayerData, true);

        // Selecting the badge disables navigation only when the options list has at least one
        // enabled entry.
        uiNavigationElement.DisableNavigationOnSelection = playerListOptions.IsAnyEnabled();

        // Title, background and icon are refreshed only when a title is set and the customization
        // string differs from the cache. Passing the same customization twice skips the lookups,
        // and an empty TitleID leaves all three visuals as they were.
        if (!playerCustomization.TitleID.IsEmpty() && currentPlayerCustomization != playerCustomization.ConvertToString())
        {
            currentPlayerCustomization = playerCustomization.ConvertToString();
            
            BadgeTitleData titleData = uiManager.PlayerCustomizationData.GetTitle(playerCustomization.TitleID);
            if(PlayerTitleText != null)
            {
                PlayerTitleText.text = titleData.Title.GetLocalizedString();
                PlayerTitleTextShadow.text = PlayerTitleText.text;
            }
            BadgeBackgroundData badgeBGData = uiManager.PlayerCustomizationData.GetBackground(playerCustomization.BackgroundID);
            BadgeBackground.sprite = badgeBGData.Image;
            BadgeIconData badgeIconData = uiManager.PlayerCustomizationData.GetIcon(playerCustomization.IconID);
            PlayerIconIcon.sprite = badgeIconData.Image;
        }

        // The ready background is shown only while the player is ready.
        CharacterBackground.gameObject.SetActive(ready);
        // A random pick or an invalid ID shows CharacterRandomSprite and disables the spawner
        // instead of loading a render.
        if (stellarData.IsCharacterValid(characterID) && !randomCharacter)
        {
            CharacterDetails characterDetails = stellarData.CharactersDetails.GetCharacterDetails(characterID);
            // An out-of-range costume is logged and replaced with 0. For example, costume 5 on a
            // character with 3 costumes (valid indices 0–2) falls back to 0.
            if (costume < 0 || characterDetails.Costumes.Count <= costume)
            {
                CustomLog.PrintError("Invalid character skin " + costume);
                costume = 0;
            }

            // The handler is subscribed before the load is requested, so a render that completes
            // quickly is still caught.
            FileLoadingManager.CharacterRenderLoaded += CharacterRenderLoaded;
            fileLoadingManager.LoadCharacterRenderSprite(playerName, characterID, costume);

            if (CharacterSpawner != null)
            {
                CharacterSpawner.InstanceCharacter(characterID, costume, randomCharacter);
            }
        }
        else
        {
            CharacterIcon.sprite = CharacterRandomSprite;
            if (CharacterSpawner != null)
            {
                CharacterSpawner.Disable();
            }
        }
    }

    /// <summary>
    /// Follows the real-player path without the ready state, random pick or customization. The
    /// render goes to CPUPlayerCharacterImage, and an invalid ID only disables the spawner.
    /// </summary>
    public void SetCPUData(string playerName, int characterID, int costume)
    {
        SetBadgeType(OnlineBadgeType.CPUPlayer);
        this.playerName = playerName;
        CPUPlayerName.SetText(playerName);
        
        if (stellarData.IsCharacterValid(characterID))
        {
            CharacterDetails characterDetails = stellarData.CharactersDetails.GetCharacterDetails(characterID);
            if (costume < 0 || characterDetails.Costumes.Count <= costume)
            {
                CustomLog.PrintError("Invalid character skin " + costume);
                costume = 0;
            }

            FileLoadingManager.CharacterRenderLoaded += CPUCharacterRenderLoaded;
            fileLoadingManager.LoadCharacterRenderSprite(playerName, characterID, costume);

            if (CharacterSpawner != null)
            {
                CharacterSpawner.InstanceCharacter(characterID, costume, false);
            }
        }
        else
        {
            if (CharacterSpawner != null)
            {
                CharacterSpawner.Disable();
            }
        }
    }

    public void SetFilledCPUData()
    {
        SetBadgeType(OnlineBadgeType.FilledCPUPlayer);
        if (CharacterSpawner != null)
        {
            CharacterSpawner.Disable();
        }
    }
    public void SetTipData(string tipMessage)
    {
        SetBadgeType(OnlineBadgeType.Tip);
        TipText.SetText(tipMessage);
        if (CharacterSpawner != null)
        {
            CharacterSpawner.Disable();
        }
    }

    private void CharacterRenderLoaded(string operationID, Sprite sprite)
    {
        // Every badge listens on the same static event, so a render for another name is ignored
        // and this handler stays subscribed until its own render arrives.
        if (operationID != playerName)
        {
            return;
        }
        FileLoadingManager.CharacterRenderLoaded -= CharacterRenderLoaded;
        CharacterIcon.sprite = sprite;
    }

    /// <summary>
    /// Same filtering as CharacterRenderLoaded, but it writes to the CPU layout's image.
    /// </summary>
    private void CPUCharacterRenderLoaded(string operationID, Sprite sprite)
    {
        if (operationID != playerName)
        {
            return;
        }
        FileLoadingManager.CharacterRenderLoaded -= CPUCharacterRenderLoaded;
        CPUPlayerCharacterImage.sprite = sprite;
    }


    /// <summary>
    /// Deactivates the badge, disables any spawned character and clears the customization cache so
    /// a later SetRealPlayerData reapplies the visuals.
    /// </summary>
    public void Disable()
    {
        gameObject.SetActive(false);
        if (CharacterSpawner != null)
        {
            CharacterSpawner.Disable();
        }
        currentPlayerCustomization = "";
    }
}
