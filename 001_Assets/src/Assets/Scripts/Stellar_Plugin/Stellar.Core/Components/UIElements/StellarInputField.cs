/*
 * Wraps a TMP_InputField and picks how text is entered from the platform's virtual keyboard mode.
 * In Enabled mode the text comes back through the static VirtualKeyboardResult event, which this
 * component subscribes to only until one result arrives or it is destroyed.
 */
using TMPro;
using UnityEngine;

public class StellarInputField : MonoBehaviour
{
    public TMP_InputField InputField;
    
    
    StellarPlatformSystem platformSystem => StellarManager.Instance.PlatformSystem;
    
    
    
    public void Clear()
    {
        InputField.text = "";
    }


    /// <summary>
    /// Lowercases by default, so pass false when case matters.
    /// </summary>
    public string GetTypedString(bool lowercase = true)
    {
        if (lowercase)
            return InputField.text.ToLower();
        
        return InputField.text;
    }


    public void Activate()
    {
        switch (platformSystem.VirtualKeyboard)
        {
            case VirtualKeyboardMode.Enabled:
                // Removing before adding keeps a single subscription even if Activate runs
                // repeatedly.
                StellarPlatformEvents.VirtualKeyboardResult -= VirtualKeyboardResult;
                StellarPlatformEvents.VirtualKeyboardResult += VirtualKeyboardResult;
                platformSystem.OpenVirtualKeyboard(InputField.text, InputField.characterLimit);
                break;
            case VirtualKeyboardMode.EnabledWithActivation:
                InputField.ActivateInputField();
                // Here the field takes focus itself, and the keyboard opens with empty text and a
                // limit of 0 rather than the field's contents.
                platformSystem.OpenVirtualKeyboard("", 0, true);
                break;
            case VirtualKeyboardMode.Disabled:
                InputField.ActivateInputField();
                break;
            default:
                InputField.ActivateInputField();
                break;
        }
    }


    void VirtualKeyboardResult(string inputString)
    {
        // Unsubscribing on the first result stops later keyboard results from overwriting this
        // field.
        StellarPlatformEvents.VirtualKeyboardResult -= VirtualKeyboardResult;
        InputField.text = inputString;
        InputField.DeactivateInputField();
    }


    void OnDestroy()
    {
        StellarPlatformEvents.VirtualKeyboardResult -= VirtualKeyboardResult;
    }

    
   /// <summary>
   /// Whitespace counts as content; only a zero-length string is empty.
   /// </summary>
   public bool IsEmpty()
   {
       if (InputField.text.Length > 0)
           return false;

       return true;
   }
}
