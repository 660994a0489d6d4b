/*
 * Plays the Show animation and writes the awarded amount as plain integer text.
 */
using TMPro;
using UnityEngine;

public class BetWinnerMessage : MonoBehaviour
{
    public TMP_Text AmountAwarded;
    public Animator Animator;
    
    public void Show(int amount)
    {
        Animator.SetTrigger("Show");
        AmountAwarded.text = amount.ToString();
    }
}
