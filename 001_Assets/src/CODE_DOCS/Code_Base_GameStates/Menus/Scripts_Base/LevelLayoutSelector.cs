using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;

/// <summary>Shows the layout that a level selector has chosen for its stage.</summary>
public class LevelLayoutSelector : StellarMonoBehaviour
{
    public TMP_Text LayoutNameText;
    public Image LayoutImage;
    public Sprite RandomSprite;
    public LocalizedString RandomLayoutString;

    private int selectorNumber;
    private LevelSelectBase levelSelect;

    public void Initialize(int selectorNumber, LevelSelectBase levelSelect)
    {
        this.selectorNumber = selectorNumber;
        this.levelSelect = levelSelect;
    }

    public void SetLayoutData(int layoutIndex)
    {
        LevelSelector selector = levelSelect.Selectors.Find(x => x.SelectorNumber == selectorNumber);
        StageLayout layout = selector.GetStageData().Layouts[layoutIndex];

        gameObject.SetActive(true);
        LayoutNameText.text = layout.Name.GetLocalizedString();
        LayoutImage.sprite = layout.RenderSprite;
    }

    public void SetRandomMode()
    {
        gameObject.SetActive(true);
        LayoutNameText.text = RandomLayoutString.GetLocalizedString();
        LayoutImage.sprite = RandomSprite;
    }

    // CPUs don't pick a layout
    public void SetAsCPU()
    {
        gameObject.SetActive(false);
    }

    public void Disable()
    {
        gameObject.SetActive(false);
    }
}
