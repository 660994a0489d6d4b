using Quantum;
using UnityEngine;
using UnityEngine.Localization;

/// <summary>
/// The names of the gameplay inputs, from a string table whose keys are the input names.
/// </summary>
public class InputLocalizationData : ScriptableObject
{
    public string TableName = "Inputs";

    public string GetLocalizedString(InputFlag input)
    {
        return new LocalizedString(TableName, input.ToString()).GetLocalizedString();
    }
}
