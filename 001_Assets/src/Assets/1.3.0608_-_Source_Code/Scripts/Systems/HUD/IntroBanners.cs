/*
 * Shows a row of intro banners, one per player, when the simulation asks for the countdown
 * banners, and hides them when player input is enabled. Character data is collected as characters
 * are created. At banner time each player's first character is taken, sorted by spawn X, and
 * matched to an unfilled banner from the end of the list. With more than four players no banners
 * are shown, and isIntroBannerShown keeps HideBanners from firing the hide triggers twice.
 */
using System.Collections.Generic;
using Quantum;
using UnityEngine;

public class IntroBanners : SRMonoBehaviour
{
    public List<IntroBanner> Banners;
    private List<EntityRef> characterRefs = new ();
    private List<StellarCharacterData> charactersData = new ();
    private bool isIntroBannerShown = false;

    public void Initialization()
    {
        QuantumEvent.Subscribe<EventShowCountdownBannerAnimation>(this, ShowCountdownBannerAnimation);
        QuantumEvent.Subscribe<EventOnPlayersInputEnabled>(this, OnPlayersInputEnabled);
        StellarEvents.CharacterCreated += OnCharacterCreation;
        gameObject.SetActive(true);
    }

    private void OnCharacterCreation(StellarCharacterData characterData)
    {
        // Kept for the component's whole lifetime; GetCharacterData searches it by entity.
        charactersData.Add(characterData);
    }

    private void InitializeBanner(EntityRef entity)
    {
        // Walks from the last banner down and fills the first unfilled one. If every banner is
        // already filled, the entity gets no banner.
        for (int i = Banners.Count - 1; i >= 0; i--)
        {
            if (!Banners[i].Initialized)
            {
                StellarCharacterData characterData = GetCharacterData(entity);

                Banners[i].Initialize(characterData.StellarCharacter);
                return;
            }
        }
    }

    private unsafe float? GetCharacterSpawnPositionX(Frame frame, EntityRef entity)
    {
        // If Transform is not present in the frame, return empty
        if (EntityUtils.TryGetTransform(frame, entity, out Transform2D* characterTransform))
        {
            return characterTransform->Position.X.AsFloat;
        }

        return null;
    }

    private StellarCharacterData GetCharacterData(EntityRef entity)
    {
        for(int i = 0; i < charactersData.Count; ++i)
        {
            if (charactersData[i].EntityRef == entity){
                return charactersData[i];
            }
        }

        // With no match, a default-constructed value is returned, and Initialize receives whatever
        // its StellarCharacter holds by default.
        Debug.LogError("The Character Data used for loading the Intro Banners was not found");
        return new StellarCharacterData();

    }

    private void ShowCountdownBannerAnimation(EventShowCountdownBannerAnimation callback)
    {
        characterRefs.Clear();

        foreach (PlayerSimulationData playerSimulationData in stellarSimulationSystem.CurrentPlayers)
        {
            // Only the first character of each player gets a banner.
            characterRefs.Add(playerSimulationData.Characters[0].EntityRef);
        }

        if(characterRefs.Count > 4)
        {
            return;
        }

        Frame frame = stellarSimulationSystem.VerifiedFrame;
        // Sorting must happen before filling. With X positions 5, -2 and 8 and three banners, the
        // order becomes 8, 5, -2, so Banners[2] gets 8, Banners[1] gets 5 and Banners[0] gets -2.
        InsertionSortCharacterRefs(frame);

        foreach (var entity in characterRefs)
        {
            InitializeBanner(entity);
        }

        isIntroBannerShown = true;
        ShowBanners();
    }

    // Order the banners list considering the character's X spawn position in the stage
    private void InsertionSortCharacterRefs(Frame frame)
    {
        for (int i = 1; i < characterRefs.Count; i++)
        {
            EntityRef current = characterRefs[i];
            float? currentPositionX = GetCharacterSpawnPositionX(frame, current);

            // Move elements of characterRefs[0..i-1] that are smaller than current one position ahead
            int j = i - 1;
            // Sorts in descending X order. A null position on either side makes the lifted
            // comparison false, so shifting stops there.
            while (j >= 0 && GetCharacterSpawnPositionX(frame, characterRefs[j]) < currentPositionX)
            {
                characterRefs[j + 1] = characterRefs[j];
                j--;
            }
            characterRefs[j + 1] = current;
        }
    }

    private void OnPlayersInputEnabled(EventOnPlayersInputEnabled callback)
    {
        HideBanners();
    }

    public void ShowBanners()
    {
        foreach(IntroBanner banner in Banners)
        {
            banner.ShowBanner();
        }
    }

    public void HideBanners()
    {
        // There is nothing to hide unless ShowCountdownBannerAnimation has run since the last
        // hide.
        if (!isIntroBannerShown) return;

        foreach (IntroBanner banner in Banners)
        {
            banner.HideBanner();
        }

        isIntroBannerShown = false;
    }

    private void OnDestroy()
    {
        QuantumEvent.UnsubscribeListener<EventShowCountdownBannerAnimation>(this);
        QuantumEvent.UnsubscribeListener<EventOnPlayersInputEnabled>(this);
        StellarEvents.CharacterCreated -= OnCharacterCreation;
    }
}
