using UnityEngine.AddressableAssets;
using UnityEngine.Localization;

[System.Serializable]
public class TutorialSectionDialogue
{
    public string ID;
    public LocalizedString Title;
    public DialogueData[] Dialogues = new DialogueData[0];
    public AssetReference VideoReference;
}
