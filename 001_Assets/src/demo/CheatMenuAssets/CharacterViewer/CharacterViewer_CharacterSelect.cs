/*
 * Runs the character and skin picker of the character viewer and the reload that follows a
 * confirmed choice. Start fills the grid slots from the distinct character entries that have an
 * ID, and selecting a character refills the skin slots from its costume count. ConfirmCharacter
 * respawns only when the character or skin differs from what is loaded. In that case a coroutine
 * despawns, waits, spawns the player, CPU and instigator, and then counts loaded events. After the
 * second event, the icon sprite is requested and, half a second later, the animation list and
 * input are set up and the loading screen is hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quantum;

public class CharacterViewerCharacterSelect : StellarMonoBehaviour
{
    public CharacterViewer CharacterViewer;
    public CharacterViewerAnimationList AnimationList;
    public Animator CharacterSelectAnimator;
    public Animator LoadingScreenAnimator;
    public TMP_InputField CharacterSearchBar;
    public TMP_InputField SkinsSearchBar;
    public GameObject CharacterGrid;
    public GameObject SkinsList;
    public CustomToggleButton ToggleButton;
    public Image CharacterIcon;
    public GameObject AnimationListCover;

    [System.NonSerialized] public List<CharacterViewerSkinSelectSlot> Skins = new List<CharacterViewerSkinSelectSlot>();

    /// <summary>
    /// True while the selection panel is shown; it keeps ToggleCharacterSelect from repeating a
    /// show or a hide.
    /// </summary>
    private bool active;
    /// <summary>
    /// The selected fields hold the pending choice in the panel and the loaded fields hold what is
    /// spawned; ConfirmCharacter compares them to decide whether to respawn.
    /// </summary>
    private HashString selectedCharacter;
    private HashString loadedCharacter;
    private int selectedSkin;
    private int loadedSkin;
    private List<CharacterViewerCharacterSelectSlot> characters = new List<CharacterViewerCharacterSelectSlot>();
    private string characterFilter;
    private string skinsFilter;
    /// <summary>
    /// Counts EventOnCharacterLoaded events since the last spawn request.
    /// </summary>
    private int totalCharactersSpawned;

    void Start()
    {
        characters = CharacterGrid.GetComponentsInChildren<CharacterViewerCharacterSelectSlot>(true).ToList();
        // Duplicates and entries with the default ID are removed before slots are assigned, so
        // slot i shows the i-th remaining character.
        var stellarCharacters = stellarData.CharactersDetails.Characters.Distinct().ToList();
        stellarCharacters.RemoveAll(x => x.CharacterID == default(HashString));

        active = true;
        for (int i = 0; i < characters.Count; i++)
        {
            var character = characters[i];
            if (i < stellarCharacters.Count)
            {
                character.Init(stellarCharacters[i], this);
            }
            else
            {
                character.gameObject.SetActive(false);
                character.Disable();
            }
        }
        Skins = SkinsList.GetComponentsInChildren<CharacterViewerSkinSelectSlot>(true).ToList();
        for (int i = 0; i < Skins.Count; i++)
        {
            Skins[i].Init(this);
        }
        skinsFilter = "";
        characterFilter = "";
        // With no characters, no slot is selected and the skin list is never loaded.
        if (stellarCharacters.Count < 1)
        {
            return;
        }
        ShowCharacterSelection();
        characters[0].Select();
    }

    public void ToggleCharacterSelect()
    {
        if (ToggleButton.IsOn)
        {
            if (active)
            {
                return;
            }
            active = true;
            CharacterSelectAnimator.ResetTrigger("Hide");
            CharacterSelectAnimator.SetTrigger("Show");
            AnimationListCover.SetActive(true);
            // Moving the cover's parent to the end of its sibling list draws it above the other UI
            // under the same parent, blocking the animation list while choosing.
            AnimationListCover.transform.parent.SetAsLastSibling();
            // Restores the highlight to the loaded character and the skin choice to the loaded
            // skin, so reopening starts from what is on screen; the null checks cover the case of
            // no matching slot.
            characters?.Find(x => x.CharacterData.CharacterID == loadedCharacter)?.Select();
            selectedSkin = loadedSkin;
            AnimationList.AnimationPlayBar.StopStateAnimation();
            AnimationList.AnimationPlayBar.TogglePlayblar(false);
        }
        else
        {
            if (!active)
            {
                return;
            }
            active = false;
            CharacterSelectAnimator.ResetTrigger("Show");
            CharacterSelectAnimator.SetTrigger("Hide");
            AnimationListCover.SetActive(false);
            AnimationList.AnimationPlayBar.TogglePlayblar(true);
        }

    }

    public void SearchCharacter()
    {
        // Filters are stored lowercase, and each slot's Show receives the filter.
        characterFilter = CharacterSearchBar.text.ToLower();
        ShowCharacterSelection();
    }

    public void SearchSkin()
    {
        skinsFilter = SkinsSearchBar.text.ToLower();
        ShowSkinSelection();
    }

    public void SelectCharacter(HashString characterID)
    {
        selectedCharacter = characterID;
        for (int i = 0; i < characters.Count; i++)
        {
            // Only shown slots other than the chosen one are deselected; the chosen slot's own
            // highlight is left as it is.
            if (characters[i].isActiveAndEnabled && characters[i].CharacterData.CharacterID != characterID)
            {
                characters[i].SelectAnimation(false);
            }
        }
        LoadSkins();
    }

    public void SelectSkin(int skin)
    {
        selectedSkin = skin;
    }

    public void ShowCharacterSelection()
    {
        for (int i = 0; i < characters.Count; i++)
        {
            characters[i].Show(characterFilter);
        }
        // Reapplies the current choice, which also rebuilds the skin list. With no choice yet, the
        // default ID is passed and LoadSkins falls back to a single Default skin.
        SelectCharacter(selectedCharacter);
    }

    public void ShowSkinSelection()
    {
        for (int i = 0; i < Skins.Count; i++)
        {
            Skins[i].Show(i, skinsFilter);
        }
        SelectSkin(selectedSkin);
    }

    private void LoadSkins()
    {
        // A character with costumes gets one slot per costume, labelled by index and capped at the
        // number of slots. A character with no costumes, or no matching entry, gets only slot 0
        // labelled Default. For example, 3 costumes and 5 slots show Skin 0 to Skin 2 and hide the
        // last two.
        var costumes = stellarData.CharactersDetails.Characters.Find(x => x.CharacterID == selectedCharacter)?.Costumes;

        if (costumes != null && costumes.Count > 0)
        {
            for (int i = 0; i < Skins.Count; i++)
            {
                var skin = Skins[i];
                if (i < costumes.Count)
                {
                    skin.LoadCharacterData(i, $"Skin {i}");
                    skin.gameObject.SetActive(true);
                }
                else
                {
                    skin.gameObject.SetActive(false);
                    skin.Disable();
                }
            }
        }
        else
        {
            for (int i = 0; i < Skins.Count; i++)
            {
                var skin = Skins[i];
                if (i == 0)
                {
                    skin.LoadCharacterData(i, "Default");
                    skin.gameObject.SetActive(true);
                }
                else
                {
                    skin.gameObject.SetActive(false);
                    skin.Disable();
                }
            }
        }
        ShowSkinSelection();
        // Highlights the slot for the loaded skin, not the pending one; a slot whose Skin equals
        // loadedSkin is expected to exist.
        Skins.Find(x => x.Skin == loadedSkin).Select();
    }

    public void ConfirmCharacter()
    {
        // Nothing is confirmed while no character is selected, for example right after
        // CharacterReadySubrutine clears the selection.
        if (selectedCharacter == default(HashString))
        {
            return;
        }
        active = false;

        CharacterSelectAnimator.ResetTrigger("Show");
        CharacterSelectAnimator.SetTrigger("Hide");
        AnimationListCover.SetActive(false);
        ToggleButton.Toggle(false);

        AnimationList.AnimationPlayBar.TogglePlayblar(true);
        // Respawning happens only when the character or skin changed; confirming the loaded pair
        // just closes the panel.
        if( selectedCharacter != loadedCharacter || 
            selectedSkin != loadedSkin )
        {
            loadedCharacter = selectedCharacter;
            loadedSkin = selectedSkin;
            StartCoroutine(SpawnCharacterCoroutine());
        }
    }

    private IEnumerator SpawnCharacterCoroutine()
    {
        LoadingScreenAnimator.ResetTrigger("Hide");
        LoadingScreenAnimator.SetTrigger("Show");
        // The old entities are despawned and given half a second before the new spawns are
        // requested.
        CharacterViewer.DespawnEntity();
        yield return new WaitForSeconds(0.5f);
        // Subscribing and resetting the counter before the spawn requests go out means every
        // loaded event of this round is counted.
        QuantumEvent.Subscribe<Quantum.EventOnCharacterLoaded>(this, OnCharacterLoaded);
        totalCharactersSpawned = 0;
        CharacterViewer.SpawnCharacter(loadedCharacter, selectedSkin);
        CharacterViewer.SpawnCPU(loadedCharacter);
        CharacterViewer.SpawnInstigator();
    }

    /// <summary>
    /// Ignores the first loaded event and acts on the second, then unsubscribes so that later
    /// events do not rerun the setup.
    /// </summary>
    public void OnCharacterLoaded(Quantum.EventOnCharacterLoaded callback)
    {
        totalCharactersSpawned++;
        if (totalCharactersSpawned < 2)
        {
            return;
        }
        QuantumEvent.UnsubscribeListener<Quantum.EventOnCharacterLoaded>(this);
        var path = string.Format(CharacterViewer.CharacterViewerData.CharactersIconsPath, loadedCharacter.ToString());
        // Removing the handler before adding it keeps at most one subscription if this runs again
        // before the sprite arrives.
        StellarFileLoadingSystem.SpriteLoadedWithPath -= OnLoadSprite;
        StellarFileLoadingSystem.SpriteLoadedWithPath += OnLoadSprite;
        fileLoadingSystem.LoadSprite(path);
        AnimationList.ToggleListPanel(true);
        StartCoroutine(CharacterReadySubrutine());
    }

    private IEnumerator CharacterReadySubrutine()
    {
        yield return new WaitForSeconds(0.5f);
        // Clearing the pending selection makes ConfirmCharacter return early until a character is
        // picked again.
        selectedCharacter = default(HashString);
        AnimationList.LoadCharacterData();
        CharacterViewer.SaveInstigatorReference();
        CharacterViewer.SetUpInput();
        AnimationList.ShowAnimationList();
        LoadingScreenAnimator.ResetTrigger("Show");
        LoadingScreenAnimator.SetTrigger("Hide");
    }

    private void OnLoadSprite(Sprite sprite, string path)
    {
        var iconPath = string.Format(CharacterViewer.CharacterViewerData.CharactersIconsPath, loadedCharacter.ToString());
        // The sprite event is shared by every load, so only the sprite whose path matches the
        // current icon path is used, and the handler stays subscribed until it arrives; a null
        // sprite leaves the old icon in place.
        if (path != iconPath)
        {
            return;
        }
        StellarFileLoadingSystem.SpriteLoadedWithPath -= OnLoadSprite;
        if (sprite != null)
        {
            CharacterIcon.sprite = sprite;
        }
    }
}
