using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class KeyboardIcons : ScriptableObject
{
    public List<KeyboardIcon> Icons = new List<KeyboardIcon>();

    public Sprite GetIcon(Key key, int style = 0)
    {
        foreach (KeyboardIcon icon in Icons)
        {
            if (icon.Key == key && icon.Styles.Length > 0)
            {
                return icon.Styles[Mathf.Clamp(style, 0, icon.Styles.Length - 1)];
            }
        }

        Debug.LogError("Not found keyboard icon for key: " + key);
        return null;
    }
}
