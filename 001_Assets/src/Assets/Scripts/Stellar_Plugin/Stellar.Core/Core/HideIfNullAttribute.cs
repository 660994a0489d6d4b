using UnityEngine;

// Hides the field in the inspector while the named reference field is empty.
public class HideIfNullAttribute : PropertyAttribute
{
	public string FieldName;

	public HideIfNullAttribute(string fieldName)
	{
		FieldName = fieldName;
	}
}
