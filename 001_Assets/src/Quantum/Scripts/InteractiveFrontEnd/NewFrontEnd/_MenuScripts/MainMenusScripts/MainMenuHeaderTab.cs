/*
 * Adds to a navigable header tab the text label that header setup code writes.
 */
using TMPro;

public class MainMenuHeaderTab : UINavigationElement
{
	public TextMeshProUGUI TabText;

} // class MainMenuHeaderTab
