using UnityEngine;

/// <summary>The debug menu's panel of per-player stats</summary>
public class DebugMenuStatsPanel : MonoBehaviour
{
    public void TogglePanel()
    {
        gameObject.SetActive(!gameObject.activeSelf);
    }
}
