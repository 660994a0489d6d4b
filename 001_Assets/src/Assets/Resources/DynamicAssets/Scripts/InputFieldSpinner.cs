/*
 * Steps a numeric text field up or down by StepAmount and keeps it within optional limits.
 * Increase and Decrease parse the text, change it and write it back. UpdateCurrentAmount then
 * clamps the text and disables whichever button would push past a limit already reached.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InputFieldSpinner : MonoBehaviour
{
    public TMP_InputField InputField;
    public Button IncreaseButton;
    public Button DecreasetButton;


    public bool HasInferiorLimit;
    public float InferiorLimit = 0f;

    public bool HasSuperiorLimit;
    public float SuperiorLimit = 1f;

    public float StepAmount = 1f;
    public float CurrentAmount;

    private void Start()
    {
        UpdateCurrentAmount();
    }

    public void Increase()
    {
        // Non-numeric text makes float.Parse throw, so the field is expected to hold a number.
        CurrentAmount = float.Parse(InputField.text.Trim()); ;
        CurrentAmount += StepAmount;
        InputField.text = CurrentAmount.ToString();
        UpdateCurrentAmount();
    }

    public void Decrease()
    {
        CurrentAmount = float.Parse(InputField.text.Trim()); ;
        CurrentAmount -= StepAmount;
        InputField.text = CurrentAmount.ToString();
        UpdateCurrentAmount();
    }

    public void UpdateCurrentAmount()
    {
        // Empty text becomes InferiorLimit even when HasInferiorLimit is false.
        if (InputField.text.Trim().Length < 1)
        {
            InputField.text = InferiorLimit.ToString();
        }

        CurrentAmount = float.Parse(InputField.text.Trim()); ;

        // Example: with SuperiorLimit 1 and StepAmount 1, Increase from 1 gives 2, the text is
        // reset to 1 and IncreaseButton is disabled.
        if (HasSuperiorLimit && CurrentAmount >= SuperiorLimit)
        {
            InputField.text = SuperiorLimit.ToString();
            IncreaseButton.interactable = false;
        }
        else { IncreaseButton.interactable = true; }

        if (HasInferiorLimit && CurrentAmount <= InferiorLimit)
        {
            InputField.text = InferiorLimit.ToString();
            DecreasetButton.interactable = false;
        }
        else { DecreasetButton.interactable = true; }
    }
}
