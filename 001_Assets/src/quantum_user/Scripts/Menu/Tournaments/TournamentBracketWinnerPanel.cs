/*
 * Displays a tournament winner. SetupPlayerInfo writes the nickname, and Show replays the Show
 * animation by resetting the trigger before setting it, using a hash computed once per instance.
 */
using TMPro;
using UnityEngine;

public class TournamentBracketWinnerPanel : SRMonoBehaviour
{
    public TextMeshProUGUI PlayerNickNameText;
    public Animator Animator;
    private int showTriggerID = Animator.StringToHash("Show");

    public void SetupPlayerInfo(string playerNickName)
    {
        PlayerNickNameText.text = playerNickName;
    }

    public void Show()
    {
        Animator.ResetTrigger(showTriggerID);
        Animator.SetTrigger(showTriggerID);
    }
}
