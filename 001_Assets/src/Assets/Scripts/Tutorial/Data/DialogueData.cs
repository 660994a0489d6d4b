using UnityEngine.Localization;

[System.Serializable]
public class DialogueData
{
    public LocalizedString LocalizedID;
}
