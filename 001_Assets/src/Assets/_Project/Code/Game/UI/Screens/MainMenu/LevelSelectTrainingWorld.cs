/*
 * Shows the personal-best lap time on the training level-select world screen, formatted by the UI
 * manager and copied into a shadow text. The placeholder variant writes question marks without
 * touching RecordData's active state.
 */
using TMPro;
using UnityEngine;

public class LevelSelectTrainingWorld : MainMenuWorldScreen
{
    #region  Variables

    public TMP_Text PersonalBestText;
    public TMP_Text PersonalBestTextShadow;
    public GameObject RecordData;

    #endregion

    #region  Public Methods

    public void ShowPersonalBest(float time)
    {
        RecordData.gameObject.SetActive(true);
        PersonalBestText.text = uiManager.SecondsToTimeFullFormat(time);
        PersonalBestTextShadow.text = PersonalBestText.text;
    }

    public void HidePersonalBest()
    {
        RecordData.gameObject.SetActive(false);
    }

    public void ShowPlaceholderPersonalBest()
    {
        PersonalBestText.text = "? : ? : ?";
        PersonalBestTextShadow.text = PersonalBestText.text;
    }


    #endregion
}
