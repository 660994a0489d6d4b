using UnityEngine;

// Inspector attribute: names each element of a list after one of its fields
public class ArrayElementTitleAttribute : PropertyAttribute
{
    public string VariableName;

    public ArrayElementTitleAttribute(string variableName)
    {
        VariableName = variableName;
    }
}
