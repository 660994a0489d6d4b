/*
 * Displays a credits section heading by writing the given name into its text component.
 */
using TMPro;
using UnityEngine;

public class CreditsSectionTitle : MonoBehaviour
{
    public TMP_Text TitleText;

    public void SetData(string sectionName)
    {
        TitleText.text = sectionName;
    }
}
