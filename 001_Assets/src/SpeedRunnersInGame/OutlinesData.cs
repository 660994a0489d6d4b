/*
 * Asset holding outline colors: one per player order, plus visibility-enhanced colors for the
 * player and for rivals.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "OutlinesData", menuName = "Scriptable Objects/OutlinesData")]
public class OutlinesData : ScriptableObject
{
    public List<Color> PlayerOrderColors = new List<Color>();
    public Color VisibilityEnhancedPlayerColor = Color.cyan;
    public Color VisibilityEnhancedRivalsColor = Color.red;
}
