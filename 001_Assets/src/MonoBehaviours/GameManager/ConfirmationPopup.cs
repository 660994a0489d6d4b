using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// The popup window that PopupManager fills: a title, a message and up to two options.
/// </summary>
public class ConfirmationPopup : MonoBehaviour
{
    public enum Style
    {
        Default,
        ConfirmAndCancel
    }

    public TMP_Text TitleText;
    public TMP_Text MessageText;
    public List<TMP_Text> OptionTexts = new List<TMP_Text>();

    public void Show(string title, string message, string[] options)
    {
        gameObject.SetActive(true);

        if (TitleText != null)
            TitleText.text = title;
        if (MessageText != null)
            MessageText.text = message;

        for (int i = 0; i < OptionTexts.Count; i++)
        {
            OptionTexts[i].gameObject.SetActive(i < options.Length);
            if (i < options.Length)
                OptionTexts[i].text = options[i];
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
