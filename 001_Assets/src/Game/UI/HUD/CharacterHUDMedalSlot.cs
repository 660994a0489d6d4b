/*
 * A single medal slot: CharacterHUD assigns its sprite once, then shows or hides the image to mark
 * won rounds.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterHUDMedalSlot : MonoBehaviour
{
    public Image Medal;

    public void SetupMedalSprite(Sprite medalSprite)
    {
        Medal.sprite = medalSprite;
    }
    
    public void ToggleMedal(bool active)
    {
        Medal.gameObject.SetActive(active);
    }
}
