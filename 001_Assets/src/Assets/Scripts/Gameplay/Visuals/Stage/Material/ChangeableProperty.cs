/*
 * Serializable pair naming a material property and the PropertyType used to read and write it.
 */
using UnityEngine;

[System.Serializable]
public class ChangeableProperty
{
    public string PropertyName;
    public PropertyType PropertyType;
}
