using UnityEngine;

public class DebugMenu : MonoBehaviour
{
    public DebugMenuStatsPanel StatsPanel;

    void Awake()
    {
#if !DEV && !SRDEV
        Destroy(gameObject);      
#endif
    }

    void Update()
    {
#if !DEV && !SRDEV
        return;
#endif

        if (StatsPanelKeyPressed())
        {
            StatsPanel.TogglePanel();
        }
    }

    private bool StatsPanelKeyPressed()
    {
#if DEV || SRDEV
        if (Input.GetKeyDown(KeyCode.Insert))
        {
            return true;
        }       
#endif
        return false;
    }
}
