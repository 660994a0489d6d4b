using UnityEngine;

// Shows the field in the inspector only while the named enum field has the given value.
public class ShowIfEnumAttribute : PropertyAttribute
{
    public string EnumFieldName;
    public object ShowValue;

    public ShowIfEnumAttribute(string enumFieldName, object showValue)
    {
        EnumFieldName = enumFieldName;
        ShowValue = showValue;
    }
}
