/*
 * Maps gameplay voice-over events to audio events and plays them at the character's position in
 * the predicted simulation frame. Most events come from fixed fields, while round and match
 * victory lines rotate through sets: getOldestEventInfo picks a random unused entry, resets the
 * set once all are used and avoids repeating the previous pick. For those rotating lines
 * StartGameplayEvent also writes the entry's localized text into the round or winner speech
 * bubble, flagging large-character languages for its auto-sizer, before playing the sound.
 */
using System;
using System.Linq;
using UnityEngine;
using Quantum;
using UnityEngine.Localization;
using Random = System.Random;


[CreateAssetMenu(fileName = "SpeedRunnersCharacterVOData", menuName = "ScriptableObjects/SpeedRunnersCharacterVOData", order = 1)]
public class SpeedRunnersCharacterVOData : ScriptableObject
{
    /// <summary>
    /// Read from the StellarManager singleton on each access; used here to fetch the current
    /// language code.
    /// </summary>
    public StellarSettingsSystem staltaRioudioSystem => StellarManager.Instance.SettingsSystem;
    
    /// <summary>
    /// Language codes for which the speech bubble's auto-size component gets the largeCharacters
    /// flag.
    /// </summary>
    private string[] largeCharacterLanguageCodes = { "ja", "zh-Hans", "ko" };
    
    private const int MAX_PRIORITY = 1000;

    /// <summary>
    /// Static, so every asset instance draws from one shared generator.
    /// </summary>
    private static System.Random random = new();
    
    public OrderedAudioEventInfo[] RoundVictoryEvents;
    public OrderedAudioEventInfo[] MatchVictoryEvents;
    public StaltaRioudioEventInfo TumbleEvent;
    public StaltaRioudioEventInfo TripEvent;
    public StaltaRioudioEventInfo EnterSuperSpeedEvent;
    public StaltaRioudioEventInfo JumpEvent;
    public StaltaRioudioEventInfo GetItemEvent;
    public StaltaRioudioEventInfo FreezeEvent;
    public StaltaRioudioEventInfo BurnEvent;
    public StaltaRioudioEventInfo TauntEvent;
    public StaltaRioudioEventInfo IdleAltEvent;

    /// <summary>
    /// One field shared by both victory sets, so the repeat check compares against the last pick
    /// from either set.
    /// </summary>
    private OrderedAudioEventInfo lastChosenEvent;
    
    OrderedAudioEventInfo getOldestEventInfo(OrderedAudioEventInfo[] array)
    {
        // Usage is stored on the event objects themselves, so the HasBeenUsed flags carry over on
        // this asset between calls.
        var availableFiles = Array.FindAll(array, o => !o.HasBeenUsed);
        
        int randomIndex;
        OrderedAudioEventInfo chosenEvent;
           
        if (availableFiles.Length == 0)
        {
            // If all files have been used, reset their usage status
            foreach (var audioFile in array)
            {
                audioFile.HasBeenUsed = false;
            }
            availableFiles = array;
        }

        // Ensure the same event doesn't play twice in a row
        if (lastChosenEvent != null && availableFiles.Length > 1)
        {
            // With a single candidate it is kept even if it was the last pick, so a one-entry set
            // repeats.
            availableFiles = availableFiles.Where(o => o != lastChosenEvent).ToArray();
        }

        // Only reachable when the array itself is empty; the caller then plays nothing.
        if (availableFiles.Length == 0)
        {
            return null;
        }

        // e.g. four entries with two used: the two unused ones remain, minus the last pick if it
        // is among them, and one is drawn and marked used.
        randomIndex = random.Next(availableFiles.Length);
        chosenEvent = availableFiles[randomIndex];
        chosenEvent.HasBeenUsed = true;
        lastChosenEvent = chosenEvent;

        return chosenEvent;
    }
    
    private string splitString(string text)
    {
        // Splits at the space nearest the middle, preferring the earlier one on a tie; e.g. "hello
        // big world" has middle 7 and spaces at 5 and 9, both 2 away, giving "hello\nbig world".
        // Text without a space returns an empty string.
        int middle = text.Length / 2;
        int prevSpaceIndex = text.LastIndexOf(' ', middle);
        int nextSpaceIndex = text.IndexOf(' ', middle);

        int splitIndex = -1;

        string result = "";

        if (prevSpaceIndex != -1 && nextSpaceIndex != -1)
        {
            splitIndex = middle - prevSpaceIndex <= nextSpaceIndex - middle ? prevSpaceIndex : nextSpaceIndex;
        }
        else if (prevSpaceIndex != -1)
        {
            splitIndex = prevSpaceIndex;
        }
        else if (nextSpaceIndex != -1)
        {
            splitIndex = nextSpaceIndex;
        }

        if (splitIndex != -1)
        {
            result = text.Substring(0, splitIndex) + "\n" + text.Substring(splitIndex + 1);
        }

        return result;
    }
    
    public void StartGameplayEvent(EntityRef entity, GameplayCharacterVOEvent voEvent)
    {
        StaltaRioudioEventInfo eventInfo = null;

        //The reason for this is to update the text according to the new moment we are playing the random voice set
        OrderedAudioEventInfo and = null;

        // Victory events draw from their rotating sets, the others take a fixed field; unlisted
        // events leave both null, so nothing plays.
        switch (voEvent)
        {
            case GameplayCharacterVOEvent.END_OF_ROUND:
                and = getOldestEventInfo(RoundVictoryEvents);
                break;
            case GameplayCharacterVOEvent.MATCH_VICTORY:
                and = getOldestEventInfo(MatchVictoryEvents);
                break;
            case GameplayCharacterVOEvent.TUMBLE:
                eventInfo = TumbleEvent;
                break;
            case GameplayCharacterVOEvent.TRIP:
                eventInfo = TripEvent;
                break;
            case GameplayCharacterVOEvent.ENTER_SUPERSPEED:
                eventInfo = EnterSuperSpeedEvent;
                break;
            case GameplayCharacterVOEvent.JUMP:
                eventInfo = JumpEvent;
                break;
            case GameplayCharacterVOEvent.PICKUP_ITEM:
                eventInfo = GetItemEvent;
                break;
            case GameplayCharacterVOEvent.FROZEN:
                eventInfo = FreezeEvent;
                break;
            case GameplayCharacterVOEvent.BURNT:
                eventInfo = BurnEvent;
                break;
            case GameplayCharacterVOEvent.TAUNT:
                eventInfo = TauntEvent;
                break;
            case GameplayCharacterVOEvent.IDLE_ALT:
                eventInfo = IdleAltEvent;
                break;
            default:
                break;
        }

        if (and != null)
        {
            LocalizedString key = and.localizedKey; 

            string text;

            // An empty key shows a single space in the bubble.
            if (key.IsEmpty)
            {
                text = " ";
            }
            else
            {
                text = key.GetLocalizedString();
            }

            GameObject textObj = GameManager.Instance.UIManager.MatchHUD.RoundSpeechBubble;
            GameObject textObj2 = GameManager.Instance.UIManager.MatchHUD.WinnerSpeechBubble;

            // Round lines go to the round bubble and match victory lines to the winner bubble; the
            // language code is checked on every call.
            if (voEvent == GameplayCharacterVOEvent.END_OF_ROUND)
            {
                if (largeCharacterLanguageCodes.Contains(staltaRioudioSystem.GetCurrentLanguageCode()))
                {
                    textObj.GetComponent<AutoSizeTMPSizes>().largeCharacters = true;
                }
                else
                {
                    textObj.GetComponent<AutoSizeTMPSizes>().largeCharacters = false;
                }
                textObj.GetComponent<TMPro.TextMeshProUGUI>().text = text;
            }
            else if (voEvent == GameplayCharacterVOEvent.MATCH_VICTORY)
            {
                if (largeCharacterLanguageCodes.Contains(staltaRioudioSystem.GetCurrentLanguageCode()))
                {
                    textObj2.GetComponent<AutoSizeTMPSizes>().largeCharacters = true;
                }
                else
                {
                    textObj2.GetComponent<AutoSizeTMPSizes>().largeCharacters = false;
                }
                textObj2.GetComponent<TMPro.TextMeshProUGUI>().text = text;
            }

            // The chosen entry becomes eventInfo so its sound plays; a null pick skips this whole
            // block.
            eventInfo = and;
        }
        
        StartGameplayEventFromID(entity, eventInfo);
    }
    
    private unsafe void StartGameplayEventFromID(EntityRef entity, StaltaRioudioEventInfo eventInfo)
    {
        // Null when no event matched or the matching field is unassigned.
        if (eventInfo == null) return;
            
        // Play the voice-over at the entity's position
        Frame frame = GameManager.Instance.SimulationManager.StellarSystem.PredictedFrame;
        Vector3 position;
        // Entities without a transform in the predicted frame play at the origin; z is always 0.
        if (frame.TryGetTransform(entity, out Transform2D* transform))
        {
            position.x = transform->Position.X.AsFloat;
            position.y = transform->Position.Y.AsFloat;
            position.z = 0;
        }
        else
        {
            position = Vector3.zero;
        }
        
        // The entity and the event's Priority are passed along with the event ID under the
        // character voice-over category.
        GameManager.Instance.AudioManager.StellarSystem.PlaySFX(AudioInstanceCategoryID.CharacterVoiceOver, eventInfo.EventID.Value,
        entity, position, 0f, eventInfo.Priority);

    }
}

/// <summary>
/// HasBeenUsed marks an entry as played in the current rotation; localizedKey supplies the speech
/// bubble text.
/// </summary>
[System.Serializable]
public class OrderedAudioEventInfo : StaltaRioudioEventInfo
{
    public bool HasBeenUsed;
    public UnityEngine.Localization.LocalizedString localizedKey;
}
