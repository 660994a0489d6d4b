using Quantum;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows, in the online level select, the stage another player of the room picked and whether they are ready.
/// </summary>
public class LevelSelectOnlinePlayerSelection : SRMonoBehaviour
{
    public Image StageImage;
    public TMP_Text StageNameText;
    public GameObject RandomStage;
    public GameObject Ready;

    public void SetData(int stageID, string stageLayout, bool isRandom, bool ready)
    {
        Ready.SetActive(ready);
        RandomStage.SetActive(isRandom);

        bool stageChosen = !isRandom && stageID != StageID.Undefined.Hash;
        StageImage.gameObject.SetActive(stageChosen);
        StageNameText.gameObject.SetActive(stageChosen);
        if (stageChosen)
        {
            StageLayout layout = stellarData.StagesData.GetStageData(stageID).GetLayout(stageLayout);
            StageImage.sprite = layout.RenderSprite;
            StageNameText.text = layout.Name.GetLocalizedString();
        }
    }

    public void Disable()
    {
        gameObject.SetActive(false);
    }
}
