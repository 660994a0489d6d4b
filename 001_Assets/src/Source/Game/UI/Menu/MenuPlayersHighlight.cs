using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This script acts as a manager of all the highlights in an UI menu.
/// You have to add all the MenuPlayerHighlights that you will use in the UI to the list Highlights in the inspector.
/// </summary>
public class MenuPlayersHighlight : MonoBehaviour {

    /// <summary>
    /// List of all the options highlights in the UI.
    /// </summary>
    public List<MenuPlayerHighlight> Highlights;

    // Data to keep track of all the player indexes assigned to a player highlight.
    List<PlayerHighlightData> highlightData = new List<PlayerHighlightData>();

    /// <summary>
    /// Return the highlight asigned to a player index.
    /// </summary>
    /// <param name="playerIndex">Player index.</param>
    /// <returns>The player highlight.</returns>
    public MenuPlayerHighlight GetPlayerHighlight(int playerIndex) {
        foreach (PlayerHighlightData data in highlightData) {
            if (data.PlayerIndex == playerIndex) {
                return data.Highlight;
            }
        }
        return null;
    }

    /// <summary>
    /// Move a highlight asociated to a player index to the targeted RectTransform.
    /// </summary>
    /// <param name="playerIndex">Player index.</param>
    /// <param name="target">Menu option target to move.</param>
    /// <returns>True if the highlight was moved, false if the player highlight asociated to the player was not found.</returns>
    public bool MovePlayerHighlight(int playerIndex, RectTransform target) {
        MenuPlayerHighlight highlight = GetPlayerHighlight(playerIndex); ;
        if (highlight != null) {
            highlight.MoveToTarget(target);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Move a highlight marker position asociated to a player index to the targeted element index.
    /// </summary>
    /// <param name="playerIndex">Player index.</param>
    /// <param name="markerPosition">Marker position to move to.</param>
    /// <returns>True if the highlight was move, false if the player highlight asociated to the player was not found.</returns>
    public bool MovePlayerHighlightMarkerPosition(int playerIndex, int markerPosition) {
        MenuPlayerHighlight highlight = GetPlayerHighlight(playerIndex); ;
        if (highlight != null) {
            highlight.MoveMarkerPostion(markerPosition);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Show or Hide all player highlights in the menu.
    /// </summary>
    /// <param name="show">If true, show all highlights, if false, hide them.</param>
    public void ToggleAllUsedHighlights(bool show) {
        foreach (MenuPlayerHighlight highlight in Highlights) {
            if (highlight.Used) {
                highlight.Toggle(show, false);
            }
        }
    }

    public void CleanHighlights() {
        highlightData.Clear();
        foreach (MenuPlayerHighlight highlight in Highlights) {
            highlight.Toggle(false, true);
            highlight.Clean();
        }
    }

    /// <summary>
    /// Adds a new player highlight asociated to the player index.
    /// </summary>
    /// <param name="playerIndex">Player index.</param>
    public void AddPlayerHighlight(int playerIndex) {
        foreach (PlayerHighlightData data in highlightData) {
            if (data.PlayerIndex == playerIndex) {
                return;
            }
        }
        PlayerHighlightData newHighlightData = new PlayerHighlightData();
        newHighlightData.PlayerIndex = playerIndex;
        newHighlightData.Highlight = GetUnusedPlayerHighlight();
        newHighlightData.Highlight.Toggle(true, false);
        newHighlightData.Highlight.Used = true;
        highlightData.Add(newHighlightData);
    }

    /// <summary>
    /// Remove the highlight associated to a player.
    /// </summary>
    /// <param name="playerIndex">Player that needs the option highlight removed.</param>
    public void RemovePlayerHighlight(int playerIndex) {
        foreach (PlayerHighlightData data in highlightData) {
            if (data.PlayerIndex == playerIndex) {
                data.Highlight.Toggle(false, false);
                data.Highlight.Clean();
                highlightData.Remove(data);
                return;
            }
        }
    }

    /// <summary>
    /// Find the next unused player highlight in the list of highlights.
    /// If no highlight is found as unused, this returns null.
    /// </summary>
    /// <returns>The next unused player highlight or null if no highlight is found.</returns>
    MenuPlayerHighlight GetUnusedPlayerHighlight() {
        foreach (MenuPlayerHighlight highlight in Highlights) {
            if (!highlight.Used) {
                return highlight;
            }
        }
        return null;
    }

    [System.Serializable]
    public struct PlayerHighlightData {
        public MenuPlayerHighlight Highlight;
        public int PlayerIndex;
    }
}
