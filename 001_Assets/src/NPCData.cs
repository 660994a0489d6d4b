/*
 * Describes an NPC; GetPlayerCustomization turns the Title, Background, Icon, CatchPhrase and
 * Trail indexes into badge IDs through the shared customization data, and Character and Costume
 * play no part in it.
 */
using UnityEngine;


public struct NPCData
{
    public string Nickname;
    public string Character;
    public int Costume;
    public int Title;
    public int Background;
    public int Icon;
    public int CatchPhrase;
    public int Trail;
    public bool KnockedDown;

    public PlayerCustomization GetPlayerCustomization()
    {
        return GameManager.Instance.UIManager.PlayerCustomizationData.GetPlayerCustomization(Title, Background, Icon, CatchPhrase, Trail);
    }
}
