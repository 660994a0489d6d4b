/*
 * Asset holding tutorial section dialogues, looked up by string ID with a first-match linear
 * search.
 */
using UnityEngine;

public class TutorialDialoguesData : ScriptableObject
{
    public TutorialSectionDialogue[] Dialogues;

    /// <summary>
    /// On a miss, returns false with sectionDialogue set to default.
    /// </summary>
    public bool TryGetDialogueSection(string id, out TutorialSectionDialogue sectionDialogue)
    {
        sectionDialogue = default;
        for (int i = 0; i < Dialogues.Length; i++)
        {
            if(Dialogues[i].ID == id)
            {
                sectionDialogue = Dialogues[i];
                return true;
            }
        }

        return false;
    }
}
