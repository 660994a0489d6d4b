using UnityEngine;

// Shows the field in the inspector only while the named bool field has the given value.
public class ShowIfBoolAttribute : PropertyAttribute
{
    public string BoolFieldName;
    public bool ShowValue;

    public ShowIfBoolAttribute(string boolFieldName, bool showValue)
    {
        BoolFieldName = boolFieldName;
        ShowValue = showValue;
    }
}
