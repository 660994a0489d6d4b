/*
 * Runs the end-of-match results flow. When there is no match HUD, it shows itself and the level-up
 * screen at once. Otherwise it turns off match input and marks the first match in save data. If
 * the match was online, it also resets the player's lobby state and chains an authentication check
 * into a rating post; OnPostRatingCompleted then opens the winner screen. Offline matches call
 * that handler directly. UpdateScreen passes each update to the level-up and winner screens.
 */
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.SceneManagement;

public class ResultScreen : UIScreen
{
    public ScreenFooter ResultScreenFooter;
    public LevelUpScreen LevelUpScreen;
    public WinnerScreen WinnerScreen;
    public GameObject WinnerSpeechBubble;
    public GameObject TutorialBackground;

    OnlineManager onlineManager => GameManager.Instance.OnlineManager;
    UIManager uiManager => GameManager.Instance.UIManager;
    SaveManager saveManager => GameManager.Instance.SaveManager;

    void Start()
    {
        if (uiManager.MatchHUD == null)
        {
            // Removes any handler left from an earlier subscription, so a rating post that
            // finishes later cannot also open the winner screen on this path.
            onlineManager.OnlineRatingManager.OnPostRatingCompleted -= OnPostRatingCompleted;

            Show();

            LevelUpScreen.Show();

            TutorialBackground.SetActive(true);

            uiManager.LoadingUIManager.HideLoadingScreen(false, 0);

            inputSystem.SetInputMode("", InputContext.UI, "");
        }
        else
        {
            uiManager.MatchHUD.OnResultsScreen();

            uiManager.MatchHUD.MatchInputEnabled = false;
            // The HUD receives this screen's speech bubble object; WinnerScreen later hides that
            // bubble's grandparent when leaving the results.
            uiManager.MatchHUD.WinnerSpeechBubble = WinnerSpeechBubble;
            uiManager.MatchHUD.GetComponentInChildren<BlastzoneHUD>()?.gameObject.SetActive(false);

            // The save runs only on the first transition, so later matches skip the write.
            if (saveManager.Data.FirstMatchPlayed == false)
            {
                saveManager.Data.FirstMatchPlayed = true;
                saveManager.Save();
            }

            if (onlineSystem.OnlineActive)
            {
                onlineSystem.Properties.SetPlayerState(PlayerState.InLobbyMenu);
                var currentMode = onlineManager.Properties.GetLobbyType();
                // Only these lobby types have their lobby made visible again; any other type keeps
                // its current visibility.
                var allowVisibleMode = currentMode == OnlineLobbyType.Ranked || 
                    currentMode == OnlineLobbyType.Ranked1v1 ||
                    currentMode == OnlineLobbyType.QuickPlayDefault || 
                    currentMode == OnlineLobbyType.QuickPlay8Players ||
                    currentMode == OnlineLobbyType.Playground;
                if (!onlineManager.Properties.GetLobbyVisible() && allowVisibleMode)
                {
                    onlineManager.Properties.SetLobbyVisible(true);
                }
                onlineManager.Properties.SetPlayerCharacterReady(false);
                onlineManager.Properties.SetPlayerLobbyLocation(PlayerLobbyLocation.OnResults);

                // The handler is subscribed before AuthenticationCheck is called, so a result
                // raised during the call is not missed; the handler then posts the rating.
                onlineManager.BraincloudManager.OnAuthenticationCheckFinished += OnAuthenticationCheckFinished;
                onlineManager.BraincloudManager.AuthenticationCheck();
            }
            else
            {
                OnPostRatingCompleted();
            }

            inputSystem.SetInputMode("", InputContext.UI, "");
        }
    }

    private void OnAuthenticationCheckFinished(bool isAuthenticated)
    {
        // Each handler unsubscribes itself first, so it runs once per subscription even if its
        // event fires again.
        onlineManager.BraincloudManager.OnAuthenticationCheckFinished -= OnAuthenticationCheckFinished;
        onlineManager.OnlineRatingManager.OnPostRatingCompleted += OnPostRatingCompleted;
        onlineManager.OnlineRatingManager.PostRating();
    }

    void OnPostRatingCompleted()
    {
        onlineManager.OnlineRatingManager.OnPostRatingCompleted -= OnPostRatingCompleted;
        
        Show();

        WinnerScreen.Show();

        uiManager.LoadingUIManager.HideLoadingScreen(false, 0);
    }

    public override void UpdateScreen()
    {
        base.UpdateScreen();

        LevelUpScreen.UpdateScreen();
        WinnerScreen.UpdateScreen();
    }
}
