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
