/*
 * Runs the round-winner HUD sequence. ShowRoundFinishedAnimation fills in the winner's name, catch
 * phrase and medal sprites, moves the winner's basic character model onto WinnerCharacterSpot, and
 * stores the round counts. PlayStarHighlightAnimation later reads those counts, so it must run
 * after ShowRoundFinishedAnimation. ZoomInCamera and ResetCamera swap a dedicated Cinemachine
 * camera in and out through its priority and the brain's blend time, and HideWinnerBannerAnimation
 * resets that camera as it hides the banner. ResetWinnerBanner undoes the per-round state: the
 * flag, the star highlights, the basic character and the banner object itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Random = UnityEngine.Random;
using TMPro;
using Cinemachine;
using Quantum;

#region Inspector Section
public partial class HUDEndAnimation : SRMonoBehaviour
{
    public List<CharacterColorData> ColorsData;
    [Header("Data")]
    public float CameraBlendTime;

    [Header("Elements")]
    public Animator WinnerBannerAnimator;
    public Animator WinnerPatternAnimator;
    public Transform WinnerCharacterSpot;
    public OnlineBadgeElement OnlineBadge;
    public List<RoundWinnerBannerStar> Stars;
    public GameObject StarContainer;
    public GameObject PlayerUsername;
    public TMP_Text UsernameShadowText;
    public TMP_Text UsernameText;
    public TMP_Text CatchPhraseText;
    public TMP_Text CatchPhraseShadow;

    public CinemachineVirtualCamera RoundWinnerCamera;

    [Serializable]
    public struct CharacterColorData
    {
        public Sprite Medal;
    }
}
#endregion

public partial class HUDEndAnimation
{
    /// <summary>
    /// ShowRoundFinishedAnimation and ResetWinnerBanner read this to find the winner's character.
    /// ZoomInCamera and SetRoundWinnerFlagVisibility take the entity as an argument instead.
    /// </summary>
    public EntityRef WinnerEntity { get; set; }

    private int totalRounds = 0;
    private int completedRounds = 0;
    private CinemachineTransposer roundWinnerCameraTransposer;

    /// <summary>
    /// Distance of the winner camera behind its target; ZoomInCamera picks one of these from the
    /// saved field-of-view setting.
    /// </summary>
    public float LowFOVPositionOffset = 30;
    public float MediumFOVPositionOffset = 30;
    public float HighFOVPositionOffset = 30;

    #region Win feedback
    public CharacterColorData GetColorData(int spawnOrder)
    {
        // Out-of-range spawn orders fall back to the first entry: with three entries, spawn order
        // 5 returns entry 0.
        if (ColorsData.Count <= spawnOrder)
            return ColorsData[0];

        return ColorsData[spawnOrder];
    }

    public void ShowRoundFinishedAnimation(StellarCharacterData winnerData, int completedRounds, int totalRounds, bool isRaceFinished = false)
    {
        this.completedRounds = completedRounds;
        this.totalRounds = totalRounds;

        // The badge gets the final nickname built from the character data, while the visible
        // username comes from the winner entity.
        string resultString = uiManager.GetFinalNickname((string)winnerData.StellarCharacter.Nickname);
        UsernameText.text = uiManager.GetCharacterNickname(WinnerEntity);

        if (uiManager.TryGetPlayerCustomization(winnerData, out var customizationData))
        {
            OnlineBadge.gameObject.SetActive(true);
            OnlineBadge.SetPlayerData(resultString, customizationData);
            CatchPhraseText.text = uiManager.PlayerCustomizationData.GetCatchPhraseString(customizationData.CatchPhraseID);
            CatchPhraseShadow.text = CatchPhraseText.text;
        }
        else
        {
            OnlineBadge.gameObject.SetActive(false);
            // Without customization a random phrase is chosen. Range with ints excludes the upper
            // bound, so the index stays inside the list.
            int randomIndex = UnityEngine.Random.Range(0, uiManager.PlayerCustomizationData.CatchPhrases.Count);
            CatchPhraseText.text = uiManager.PlayerCustomizationData.CatchPhrases[randomIndex].PhraseString.GetLocalizedString();
            CatchPhraseShadow.text = CatchPhraseText.text;
        }

        gameObject.SetActive(true);

        CharacterColorData colorData = GetColorData(winnerData.StellarCharacter.SpawnOrder);

        // Every star shows the same medal, the one tied to the winner's spawn order.
        foreach (var item in Stars)
        {
            CharacterColorData thisColorData = colorData;
            item.SetupMedalSprite(thisColorData.Medal);
        }

        SpeedRunnersCharacterManager characterManager = stellarSimulationSystem.GetCharacter(WinnerEntity).EntityView.GetComponentInChildren<SpeedRunnersCharacterManager>();
        GameObject basicCharacter = characterManager.BasicCharacter;

        // Reparenting happens only once. The local transform reset makes the model sit exactly on
        // the spot at unit scale.
        if (basicCharacter.transform.parent != WinnerCharacterSpot)
        {
            basicCharacter.transform.SetParent(WinnerCharacterSpot);
            basicCharacter.transform.localPosition = Vector3.zero;
            basicCharacter.transform.localRotation = Quaternion.identity;
            basicCharacter.transform.localScale = Vector3.one;
        }

        // Stars past the match's round count are hidden: for example, 3 rounds with 5 star
        // children hides indices 3 and 4.
        for (var i = totalRounds; i < StarContainer.transform.childCount; i++)
        {
            GetStarByIndex(i).gameObject.SetActive(false);
        }

        basicCharacter.SetActive(true);

        WinnerBannerAnimator.SetBool("isRaceFinished", isRaceFinished);
        characterManager.BasicCharacterAnimator.SetTrigger("RoundWinner");
    }

    public void HideWinnerBannerAnimation()
    {
        ResetCamera();
        WinnerBannerAnimator.SetTrigger("HideWinnerBanner");
    }

    public void ResetWinnerBanner()
    {
        SetRoundWinnerFlagVisibility(WinnerEntity, false);
        ResetStarsHighlight();
        EntityView entityView = stellarSimulationSystem.GetCharacter(WinnerEntity).EntityView;

        // When the view is missing, only the star highlights and the banner object itself are
        // reset.
        if (entityView != null)
        {
            SpeedRunnersCharacterManager characterManager = entityView.GetComponentInChildren<SpeedRunnersCharacterManager>();
            characterManager.BasicCharacter.SetActive(false);
            characterManager.RoundWinnerFlagAnimator.gameObject.SetActive(false);
        }

        gameObject.SetActive(false);
    }

    public void ResetStarsHighlight()
    {
        for (var i = 0; i < StarContainer.transform.childCount; i++)
        {
            GetStarByIndex(i).ResetStar();
        }
    }

    public void PlayStarHighlightAnimation()
    {
        for (var i = 0; i < StarContainer.transform.childCount; i++)
        {
            // Shows exactly the first totalRounds stars, undoing any earlier hiding.
            StarContainer.transform.GetChild(i).gameObject.SetActive(i + 1 <= totalRounds);
        }

        // Earlier won rounds get a static highlight and only the latest one animates. With
        // completedRounds 3, stars 0 and 1 are highlighted and star 2 plays its animation. With 0
        // completed rounds, the index -1 is clamped to star 0.
        for (int i = 0; i < completedRounds - 1; i++)
        {
            GetStarByIndex(i).HighlightStarSprite();
        }

        GetStarByIndex(completedRounds - 1).PlayHighlightAnimation();
    }

    public void ZoomInCamera(EntityRef winnerEntity)
    {
        Transform characterTransform = stellarSimulationSystem.GetCharacter(winnerEntity).EntityView.transform;
        RoundWinnerCamera.Follow = characterTransform;

        // Copies the gameplay camera's field of view, so the blend changes position and not lens.
        RoundWinnerCamera.m_Lens.FieldOfView = stellarCameraSystem.ActiveCamera.VirtualCamera.m_Lens.FieldOfView;

        if (roundWinnerCameraTransposer == null)
        {
            roundWinnerCameraTransposer = RoundWinnerCamera.GetCinemachineComponent<CinemachineTransposer>();
        }

        if (roundWinnerCameraTransposer != null)
        {
            float positionOffset = 0;

            // Save indices 0 to 2 each pick an offset; any other value leaves 0, which puts the
            // camera at the target's own depth.
            switch (saveManager.Data.CameraFieldOfViewIndex)
            {
                case 0:
                    positionOffset = LowFOVPositionOffset;
                    break;
                case 1:
                    positionOffset = MediumFOVPositionOffset;
                    break;
                case 2:
                    positionOffset = HighFOVPositionOffset;
                    break;
            }

            // Negated so the camera sits behind the target on z: an offset of 30 gives (0, 0,
            // -30).
            roundWinnerCameraTransposer.m_FollowOffset = new Vector3(0, 0, -positionOffset);
        }

        // The default blend becomes an ease over CameraBlendTime before the priority rises, so the
        // switch to this camera is animated. ResetCamera sets a zero-length blend, which cuts back
        // and leaves the default blend at zero.
        stellarCameraSystem.CinemachineBrain.m_DefaultBlend = new CinemachineBlendDefinition(CinemachineBlendDefinition.Style.EaseInOut, CameraBlendTime);
        RoundWinnerCamera.Priority = 99;
    }

    public void SetRoundWinnerFlagVisibility(EntityRef winnerEntity, bool show)
    {
        bool shouldMirrorFlag = true;
        StellarCharacterData character = stellarSimulationSystem.GetCharacter(winnerEntity);

        // Without a view the method does nothing, so neither the medals nor the flag change.
        if (character.EntityView == null)
            return;

        CharacterColorData colorData = GetColorData(character.StellarCharacter.SpawnOrder);

        foreach (var item in Stars)
        {
            CharacterColorData thisColorData = colorData;
            item.SetupMedalSprite(thisColorData.Medal);
        }

        SpeedRunnersCharacterManager characterManager = (SpeedRunnersCharacterManager)character.StellarCharacterManager;

        // Facing left (negative x) selects the left flag; any other direction, including zero,
        // selects the right one.
        if (characterManager != null && characterManager.LastDirection.x < 0)
        {
            shouldMirrorFlag = false;
        }

        // The flag object is activated even when hiding, so its animator can run the hide trigger.
        characterManager.RoundWinnerFlagAnimator.gameObject.SetActive(true);

        if (!show)
        {
            characterManager.RoundWinnerFlagAnimator.SetTrigger("HideRoundWinnerFlag");
            return;
        }

        if (shouldMirrorFlag)
        {
            characterManager.RoundWinnerFlagAnimator.SetTrigger("ShowRightFlag");
        }
        else
        {
            characterManager.RoundWinnerFlagAnimator.SetTrigger("ShowLeftFlag");
        }
    }

    public void PlayWinnerPatternAnimation()
    {
        WinnerPatternAnimator.SetTrigger("PlayWinnerPatternAnimation");
    }

    private RoundWinnerBannerStar GetStarByIndex(int index)
    {
        index = System.Math.Clamp(index, 0, StarContainer.transform.childCount);
        return StarContainer.transform.GetChild(index).GetComponent<RoundWinnerBannerStar>();
    }

    public void ResetCamera()
    {
        stellarCameraSystem.CinemachineBrain.m_DefaultBlend = new CinemachineBlendDefinition(CinemachineBlendDefinition.Style.EaseInOut, 0);
        RoundWinnerCamera.Priority = 0;
        RoundWinnerCamera.Follow = null;
    }

    public void PlayMatchFinishSFX()
    {
        staltaRioudioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/MatchFinish", 0, 0, 0, false);
    }

    #endregion
}
