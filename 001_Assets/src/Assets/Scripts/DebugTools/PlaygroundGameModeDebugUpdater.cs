/*
 * Debug control: pressing F4 steps through the playground modes and asks the online rating manager
 * to use the chosen one, showing it in an optional label that stays hidden until the first press.
 */
using TMPro;
using UnityEngine;

public class PlaygroundGameModeDebugUpdater : SRMonoBehaviour
{
    public TextMeshProUGUI PlaygroundGameModeText;
    private PlaygroundGameMode GameMode = PlaygroundGameMode.FromServer;

    void Start()
    {
        if (PlaygroundGameModeText != null)
        {
            PlaygroundGameModeText.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F4))
        {
            // Wraps modulo Last, so the order is FromServer, LapsRace, HazardsRace, Collectors,
            // then FromServer again (4 % 4 = 0); Last itself is never selected.
            GameMode = (PlaygroundGameMode)(((int)GameMode + 1) % (int)PlaygroundGameMode.Last);
            // FromServer passes default to clear the override; any other mode passes a HashString
            // of its enum name, such as "LapsRace".
            onlineManager.OnlineRatingManager.OverridePlaygroundGameMode(GameMode == PlaygroundGameMode.FromServer ? default : new Quantum.HashString(GameMode.ToString()));
            if (PlaygroundGameModeText != null)
            {
                PlaygroundGameModeText.gameObject.SetActive(true);
                PlaygroundGameModeText.text = "Playground: " + GameMode;
            }
        }
    }

    public enum PlaygroundGameMode
    {
        FromServer,
        LapsRace,
        HazardsRace,
        Collectors,
        Last
    }
}
