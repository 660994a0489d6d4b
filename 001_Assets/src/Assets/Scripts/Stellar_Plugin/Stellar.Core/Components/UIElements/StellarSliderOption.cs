/*
 * Adjusts a 0..1 Slider while the element is highlighted and a Left or Right UI key is held. It
 * shows the value as a whole percentage and raises OnSliderChangeValue on each change.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class StellarSliderOption : UINavigationElement
{
    [SerializeField] InteractEventClass OnSliderChangeValue;
    
    public Slider Slider;
    public TMP_Text NumberText;

    public float Speed = 1.0f;
    

    public void SetValue(float input) 
    {
        // Sets the slider without firing its own onValueChanged, so only OnSliderChangeValue
        // reports the change.
        Slider.SetValueWithoutNotify(input);
        UpdateNumberText();
        OnSliderChangeValue?.Invoke(input);
    }
     
    
    public void Increase()
    {
        // Steps by unscaled frame time times Speed, so at Speed 1 a full 0..1 sweep takes one
        // second of holding whatever the time scale is.
        float value = Slider.value - Time.unscaledDeltaTime * Speed;
        if (value < 0)
            value = 0;

        SetValue(value);
    }
    
    
    public void Decrease()
    {
        float value = Slider.value + Time.unscaledDeltaTime * Speed;
        if (value > 1)
            value = 1;
        
        SetValue(value);
    }


    public void UpdateNumberText()
    {
        if (NumberText == null)
            return;
        
        // The cast truncates, so 0.456 shows as 45.
        float value = Slider.value * 100;
        NumberText.text = ((int)value).ToString();
    }
    
    
    void Update()
    {
        if (!highlighted)
            return;

        if (inputSystem.GetUIInputHold(UIKey.Left))
        {
            Increase();
        }
        else if (inputSystem.GetUIInputHold(UIKey.Right))
        {
            Decrease();
        }
    }
    
    
    [System.Serializable]
    public class InteractEventClass : UnityEvent<float> { }
}
