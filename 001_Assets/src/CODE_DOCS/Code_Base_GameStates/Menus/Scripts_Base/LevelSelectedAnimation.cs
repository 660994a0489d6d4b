/*
 * Shows the chosen stage's name and render image in the level-chosen reveal.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectedAnimation : MonoBehaviour
{
    public Animator Animator;
    public TMP_Text[] LevelChosenTexts;
    public Image LevelChoosenImage;

    public void SetLevelName(string levelName)
    {
        // Every text in LevelChosenTexts receives the same name.
        foreach (TMP_Text text in LevelChosenTexts)
        {
            text.text = levelName;
        }
    }

    public void SetLevelImage(Sprite levelSprite)
    {
        LevelChoosenImage.sprite = levelSprite;
    }
}
