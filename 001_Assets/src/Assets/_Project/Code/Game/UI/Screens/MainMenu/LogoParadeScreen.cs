/*
 * Plays a list of logo animators one after another. Each logo waits out an InBetweenDelay gap,
 * then displays for LogoDuration. After the last logo is hidden and one more gap passes, it
 * switches to the title screen. Any input sets the timer to LogoDuration, cutting short the logo
 * on screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LogoParadeScreen : MainMenuScreen
{
    #region Variables

    private StellarInputSystem stellarInputSystem => StellarManager.Instance.InputSystem;

    public float LogoDuration;
    public float InBetweenDelay;
    public List<Animator> LogoGroup = new List<Animator>();

    private int currentLogoIndex;
    private float currentTimer;
    private bool inBetween = true;
    private bool firstLogo = true;
    #endregion

    #region  Public Methods

    public override void Show()
    {
        base.Show();
        currentTimer = 0;
        MainMenu.DiscordButton.gameObject.SetActive(false);
    }

    public override void UpdateScreen()
    {
        base.UpdateScreen();

        currentTimer += Time.deltaTime;

        // Holding input also ends each gap early whenever LogoDuration is at least InBetweenDelay,
        // so the parade advances about a step per frame.
        if (stellarInputSystem.AnyInput())
            currentTimer = LogoDuration;

        // For example, with InBetweenDelay 1 and LogoDuration 3, logo 0 shows at 1 s and hides at
        // 4 s, and logo 1 shows at 5 s. Returning in this branch means a logo is never shown and
        // hidden in the same frame.
        if (currentTimer >= InBetweenDelay && inBetween)
        {
            inBetween = false;
            currentTimer = 0;
            // Once the index passes the last logo, the gap after the final hide leads to the title
            // screen instead of another Show.
            if (currentLogoIndex >= LogoGroup.Count)
            {
                ChangeScreen();
                return;
            }
            else
            {
                if (firstLogo)
                {
                    LogoGroup[currentLogoIndex].SetTrigger("Show");
                    firstLogo = false;
                    return;
                }

                LogoGroup[currentLogoIndex].SetTrigger("Show");
                return;
            }
        }

        if (currentTimer >= LogoDuration)
        {
            LogoGroup[currentLogoIndex].SetTrigger("Hide");
            currentLogoIndex++;
            currentTimer = 0;
            inBetween = true;
        }
    }
    public void ChangeScreen()
    {
        MainMenu.ChangeScreen("TitleScreen");
    }

    public override void Hide()
    {
        base.Hide();
        currentTimer = 0;
        currentLogoIndex = 0;
    }
    #endregion
}
