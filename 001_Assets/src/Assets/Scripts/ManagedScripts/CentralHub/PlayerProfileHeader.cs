/*
 * Shows the bumper icons only while the player is not on keyboard and mouse. It listens for icon
 * refreshes only on PC, and unsubscribing on destroy is harmless if it never subscribed.
 */
using UnityEngine;

public class PlayerProfileHeader : SRMonoBehaviour
{
    public GameObject BumperIcons;
    public UINavigator HeaderNavigator;
    
    public void Initialize()
    {
        if(stellarPlatformSystem.PlatformFamily == GamePlatformFamily.PC)
            StellarIconsManager.RefreshedButtonIcons += RefreshedButtonIcons;
    }

    private void RefreshedButtonIcons()
    {
        var isKeyboardMouse = stellarInputSystem.IsPlayerUsingKeyboard(-1);
        BumperIcons.SetActive(!isKeyboardMouse);
    }

    private void OnDestroy()
    {
        StellarIconsManager.RefreshedButtonIcons -= RefreshedButtonIcons;
    }
}
