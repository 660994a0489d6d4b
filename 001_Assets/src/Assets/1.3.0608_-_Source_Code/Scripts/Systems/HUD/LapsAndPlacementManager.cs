/*
 * Keeps the local player's lap counter and placement badge in step with a lap race simulation.
 * OnLapFinished handles the simulation's lap event for the local, non-NPC character and shows the
 * next lap out of the race total. Once that lap equals the total, it plays the final-lap banner
 * and tense music just once, until ResetState clears the flag. OnUpdate polls the predicted frame
 * for the local character's rank and swaps the ordinal sprite only when the rank changes. Only
 * LapsRaceGameMode and CampaignLapsRaceGameMode are handled; other modes leave the HUD untouched.
 */
using UnityEngine;
using Quantum;
using Freya;
using TMPro;
using UnityEngine.Localization;
using UnityEngine.UI;

public class LapsAndPlacementManager : SRMonoBehaviour
{
    public LocalizedString[] OrdinalStrings = new LocalizedString[0];
    public Sprite[] OrdinalSprites = new Sprite[0];
    public Animator LapContainerAnimator;
    public TextMeshProUGUI LapText;
    public Animator PlacementContainerAnimator;
    public TextMeshProUGUI PlacementText;
    public Image PlacementImage;
    public Animator FinalLapContainerAnimator;

    /// <summary>
    /// -1 means nothing has been recorded yet, so the first real lap or rank always differs and
    /// updates the HUD.
    /// </summary>
    private int lastRegisteredLap = -1;
    private int lastRegisteredPlacement = -1;
    private bool isInFinalLap;

    void Awake()
    {
        QuantumEvent.Subscribe<EventOnLapFinished>(this, OnLapFinished);
    }

    public void ResetState()
    {
        lastRegisteredLap = -1;
        lastRegisteredPlacement = -1;
        isInFinalLap = false;

        Frame frame = simulationManager.StellarSystem.PredictedFrame;
        if (frame.SimulationConfig.TryGetGameMode(frame, out BaseGameMode gameMode))
        {
            if (gameMode is LapsRaceGameMode)
            {
                LapsRaceGameMode mode = gameMode as LapsRaceGameMode;
                // lastRegisteredLap was just set to -1, so the clamp shows lap 1: with
                // LapsToFinish 3 the text reads "1/3".
                LapText.text = $"{Mathf.Clamp(lastRegisteredLap, 1, mode.LapsToFinish)}/{mode.LapsToFinish.ToString()}";
            }
            else if (gameMode is CampaignLapsRaceGameMode)
            {
                CampaignLapsRaceGameMode mode = gameMode as CampaignLapsRaceGameMode;
                LapText.text = $"{Mathf.Clamp(lastRegisteredLap, 1, mode.LapsToFinish)}/{mode.LapsToFinish.ToString()}";
            }
        }
    }

    private unsafe void OnLapFinished(EventOnLapFinished callback)
    {
        if (!simulationManager.StellarSystem.SimulationActive)
        {
            return;
        }

        Frame frame = simulationManager.StellarSystem.PredictedFrame;

        // Checks if the frame contains a stellar character
        if (EntityUtils.TryGetStellarCharacter(frame, callback.CharacterEntity, out StellarCharacter* character))
        {
            // Check if it's an NPC
            if (EntityUtils.TryGetSpeedRunnersNPC(frame, callback.CharacterEntity, out SpeedRunnersNPC* npc))
            {
                return;
            }

            // Makes sure that the character is the local player
            if (!simulationManager.StellarSystem.IsLocalPlayer(character->PlayerRef))
            {
                return;
            }
        }

        // Gets the character and character hud from the entity
        if (EntityUtils.TryGetSpeedRunnersCharacter(frame, callback.CharacterEntity, out SpeedRunnersCharacter* characterData) &&
            frame.SimulationConfig.TryGetGameMode(frame, out BaseGameMode gameMode)
        )
        {
            if (gameMode is LapsRaceGameMode)
            {
                LapsRaceGameMode mode = gameMode as LapsRaceGameMode;
                // Laps counts finished laps, so after the first lap Laps is 1 and the HUD shows
                // the second lap: "2/3" in a three-lap race.
                lastRegisteredLap = characterData->Laps + 1;
                LapText.text = $"{Mathf.Clamp(lastRegisteredLap, 1, mode.LapsToFinish)}/{mode.LapsToFinish.ToString()}";
                LapContainerAnimator.ResetTrigger("OnValueChange");
                LapContainerAnimator.SetTrigger("OnValueChange");
                
                // Reaching the last lap triggers the banner and tense music once; isInFinalLap
                // makes later events for the same lap skip this block.
                if (lastRegisteredLap == mode.LapsToFinish && !isInFinalLap)
                {
                    isInFinalLap = true;
                    FinalLapContainerAnimator.ResetTrigger("Show");
                    FinalLapContainerAnimator.SetTrigger("Show");

                    audioManager.PlayStageMusicTense();
                }
            }
            else if (gameMode is CampaignLapsRaceGameMode)
            {
                CampaignLapsRaceGameMode mode = gameMode as CampaignLapsRaceGameMode;
                lastRegisteredLap = characterData->Laps + 1;
                LapText.text = $"{Mathf.Clamp(lastRegisteredLap, 1, mode.LapsToFinish)}/{mode.LapsToFinish.ToString()}";
                LapContainerAnimator.ResetTrigger("OnValueChange");
                LapContainerAnimator.SetTrigger("OnValueChange");
                
                if (lastRegisteredLap == mode.LapsToFinish)
                {
                    if (!isInFinalLap)
                    {
                        isInFinalLap = true;
                        staltaRioudioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/LapFinal");
                        FinalLapContainerAnimator.ResetTrigger("Show");
                        FinalLapContainerAnimator.SetTrigger("Show");

                        audioManager.PlayStageMusicTense();
                    }
                }
                else
                {
                    staltaRioudioSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/Lap");
                }
            }
        }
    }

    public unsafe void OnUpdate()
    {
        if (!simulationManager.StellarSystem.SimulationActive)
        {
            return;
        }

        Frame frame = simulationManager.StellarSystem.PredictedFrame;

        var characterFilter = frame.Filter<StellarCharacter, SpeedRunnersCharacter>();
        while (characterFilter.NextUnsafe(out EntityRef entity, out StellarCharacter* character, out SpeedRunnersCharacter* characterData))
        {
            // Makes sure that the character is the local player
            if (EntityUtils.TryGetSpeedRunnersNPC(frame, entity, out SpeedRunnersNPC* npc) ||
                !simulationManager.StellarSystem.IsLocalPlayer(character->PlayerRef)
            )
            {
                continue;
            }

            if (frame.SimulationConfig.TryGetGameMode(frame, out BaseGameMode gameMode))
            {
                if (gameMode is LapsRaceGameMode || gameMode is CampaignLapsRaceGameMode)
                {
                    // The placement animation replays only when the rank actually changes between
                    // polls.
                    if (lastRegisteredPlacement != characterData->Rank)
                    {
                        lastRegisteredPlacement = characterData->Rank;
                        // Ranks start at 1. The index is clamped into the range 0 to
                        // OrdinalStrings.Length - 1 and used to pick from OrdinalSprites, so rank
                        // 1 gives 0 and rank 9 with four strings gives 3.
                        int index = lastRegisteredPlacement - 1;
                        index = index.Clamp(0, OrdinalStrings.Length - 1);
                        PlacementImage.sprite = OrdinalSprites[index];
                        PlacementContainerAnimator.ResetTrigger("OnValueChange");
                        PlacementContainerAnimator.SetTrigger("OnValueChange");
                    }
                }
            }

            break;
        }
    }
}
