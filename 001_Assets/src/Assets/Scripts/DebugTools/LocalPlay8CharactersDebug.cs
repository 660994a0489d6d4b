/*
 * Debug control: each press of the R3 UI key flips the character select screen's forced
 * eight-local-player flag and shows its new value; without an assigned screen, the object turns
 * itself off.
 */
using Quantum;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;


public class LocalPlay8CharactersDebug : SRMonoBehaviour
{
    public CharacterSelect CharacterSelectScreen;
    public TextMeshProUGUI StatusLabel;

    private void Update()
    {
        if (CharacterSelectScreen == null)
        {
            this.gameObject.SetActive(false);
            return;
        }

        if (stellarInputSystem.GetUIInputDown(UIKey.R3))
        {
            CharacterSelectScreen.Force8LocalPlayers = !CharacterSelectScreen.Force8LocalPlayers;

            StatusLabel.gameObject.SetActive(true);
            StatusLabel.text = "8 Players Enforced: " + CharacterSelectScreen.Force8LocalPlayers;
        }
    }
}
