/*
 * Asset holding the item and mechanics tutorial lists. Each defaults to an empty array, which
 * hides every menu option for that tab.
 */
using UnityEngine;

public class AdvancedTutorialUIData : ScriptableObject
{
	public AdvancedTutorialInfo[] ItemTutorialsData = new AdvancedTutorialInfo[0];
	public AdvancedTutorialInfo[] MechanicTutorialsData = new AdvancedTutorialInfo[0];
}
