/*
 * One row of an extra-settings list that edits a single entry, chosen by index, in either the CPU
 * or the general extra-settings list of the current animation data, depending on
 * ExtraSettings.IsCPU. Input callbacks parse the control text, assign the edited entry back into
 * its list, rebuild the name label and call SaveChanges on the owning ExtraSettings.
 * SetExtraSettingData must run before any callback, because it sets the index and fills the
 * controls. The expanded flag drives the height reported by GetYSize, and disabling the row
 * returns it to the contracted state.
 */
using System.Collections.Generic;
using Quantum;
using TMPro;
using UnityEngine;

public class CharacterViewerExtraSettingsElement : MonoBehaviour
{
    public InputFieldSpinner StartFrameInputField;
    public InputFieldSpinner AmountInputField;
    public TMP_Dropdown OptionDropdownInput;
    
    public TMP_Text SettingNameLabel;
    public TMP_Text AmountSpecificationLabel;

    public CharacterViewerExtraSettings ExtraSettings;

    public RectTransform Container;
    public GameObject HeaderContracted;
    public float ContractedSize;
    public GameObject HeaderExpanded;
    public float ExpandedSize;

    /// <summary>
    /// Index into CPUExtraSettings or GeneralExtraSettings, depending on IsCPU; only
    /// SetExtraSettingData assigns it.
    /// </summary>
    private int settingIndex;
    private bool expanded;
    private List<string> optionsList => ExtraSettings.CharacterViewer.GetOptionStrings();
    /// <summary>
    /// Full option catalogue; RefreshUI filters it per CPU or main character, and OptionChanged
    /// searches it by option ID.
    /// </summary>
    private List<CharacterViewerExtraOptionsData> additionalOptions
        => ExtraSettings.CharacterViewer.CharacterViewerData.ExtraSettingsOptions;
    private StellarData stellarData => StellarManager.Instance.Data;

    public void AmountChanged()
    {
        if(ExtraSettings.IsCPU)
        {
            var setting = ExtraSettings.AnimationData.CPUExtraSettings[settingIndex];
            
            // Trim strips surrounding whitespace, but float.Parse still throws on empty or
            // non-numeric text and reads the number in the current culture.
            setting.AmountSpecification = float.Parse(AmountInputField.InputField.text.Trim());
            // The edited entry is assigned back at the same index; only the CPU branch also calls
            // RefreshCPUInputs.
            ExtraSettings.AnimationData.CPUExtraSettings[settingIndex] = setting;
            ExtraSettings.RefreshCPUInputs();
            
            // The label is the setting ID plus the item-name suffix, which is non-empty only for
            // EquipItem settings.
            SettingNameLabel.text = setting.SettingID.Value + ItemNameConfigure(setting);
            ExtraSettings.SaveChanges();
        }
        else
        {
            var setting = ExtraSettings.AnimationData.GeneralExtraSettings[settingIndex];
            
            setting.AmountSpecification = float.Parse(AmountInputField.InputField.text.Trim());
            ExtraSettings.AnimationData.GeneralExtraSettings[settingIndex] = setting;

            SettingNameLabel.text = setting.SettingID.Value + ItemNameConfigure(setting);
            ExtraSettings.SaveChanges();
        }
    }

    public void StartFrameChanged()
    {
        if(ExtraSettings.IsCPU)
        {
            var setting = ExtraSettings.AnimationData.CPUExtraSettings[settingIndex];

            setting.StartFrame = int.Parse(StartFrameInputField.InputField.text.Trim());
            ExtraSettings.AnimationData.CPUExtraSettings[settingIndex] = setting;
            // The list is re-sorted by StartFrame, so this entry can move: with start frames 0, 10
            // and 20, changing the first to 15 gives the order 10, 15, 20 and puts it at index 1,
            // while settingIndex still holds 0. RefreshData is called after saving.
            ExtraSettings.AnimationData.CPUExtraSettings.Sort((a, b) => a.StartFrame.CompareTo(b.StartFrame));
            ExtraSettings.RefreshCPUInputs();
            ExtraSettings.SaveChanges();
            ExtraSettings.RefreshData();
        }
        else
        {
            var setting = ExtraSettings.AnimationData.GeneralExtraSettings[settingIndex];

            setting.StartFrame = int.Parse(StartFrameInputField.InputField.text.Trim());
            ExtraSettings.AnimationData.GeneralExtraSettings[settingIndex] = setting;
            ExtraSettings.AnimationData.GeneralExtraSettings.Sort((a, b) => a.StartFrame.CompareTo(b.StartFrame));
            ExtraSettings.SaveChanges();
            ExtraSettings.RefreshData();
        }
    }

    public void OptionChanged()
    {
        if(ExtraSettings.IsCPU)
        {
            var setting = ExtraSettings.AnimationData.CPUExtraSettings[settingIndex];

            // The dropdown shows option IDs as text (see RefreshUI), so matching the selected text
            // against OptionID recovers that option's data.
            var optionData = additionalOptions.Find(x => x.OptionID.Value == OptionDropdownInput.options[OptionDropdownInput.value].text);
            setting.SettingID = optionData.OptionID;

            AmountSpecificationLabel.text = optionData.SpecificationString;
            // Float specifications step by 0.1 and accept decimals; all others step by 1 and
            // accept only integers.
            AmountInputField.StepAmount = optionData.SpecificationIsFloat ? 0.1f : 1;
            AmountInputField.InputField.contentType = optionData.SpecificationIsFloat ? TMP_InputField.ContentType.DecimalNumber : TMP_InputField.ContentType.IntegerNumber;

            ExtraSettings.AnimationData.CPUExtraSettings[settingIndex] = setting;

            ExtraSettings.RefreshCPUInputs();
            SettingNameLabel.text = setting.SettingID.Value + ItemNameConfigure(setting);
            ExtraSettings.SaveChanges();
        }
        else
        {
            var setting = ExtraSettings.AnimationData.GeneralExtraSettings[settingIndex];

            var optionData = additionalOptions.Find(x => x.OptionID.Value == OptionDropdownInput.options[OptionDropdownInput.value].text);
            setting.SettingID = optionData.OptionID;

            AmountSpecificationLabel.text = optionData.SpecificationString;
            AmountInputField.StepAmount = optionData.SpecificationIsFloat ? 0.1f : 1;
            AmountInputField.InputField.contentType = optionData.SpecificationIsFloat ? TMP_InputField.ContentType.DecimalNumber : TMP_InputField.ContentType.IntegerNumber;

            ExtraSettings.AnimationData.GeneralExtraSettings[settingIndex] = setting;

            SettingNameLabel.text = setting.SettingID.Value + ItemNameConfigure(setting);
            ExtraSettings.SaveChanges();
        }
    }

    string ItemNameConfigure(CharacterViewerExtraSetting setting)
    {
        // Item names come from SimulationConfig on the default Quantum runner's predicted frame.
        var frame = QuantumRunner.Default.Game.Frames.Predicted;
        string itemName = "";
        // Any setting other than EquipItem returns the empty string, so its label is just the ID.
        if(setting.SettingID.Value == "EquipItem")
        {
            // The amount is truncated to an index: 2.7 becomes 2, which gives the name of
            // PickupItemUsageDatas[2] if the array has at least three entries and " Not found"
            // otherwise.
            if(frame.SimulationConfig.PickupItemUsageDatas.Length > (int)setting.AmountSpecification)
            {
                var itemStats = frame.SimulationConfig.PickupItemUsageDatas[(int)setting.AmountSpecification].ID.Value;
                itemName += " " + itemStats;
            }
            else
            {
                itemName += " Not found";
            }
        }

        return itemName;
    }

    #region SettingUI
    /// <summary>
    /// Activates the row, binds it to entry index and then fills every control from that entry.
    /// </summary>
    public void SetExtraSettingData(int index)
    {
        gameObject.SetActive(true);
        settingIndex = index;

        RefreshUICall();
    }

    private void RefreshUI()
    {
        if(ExtraSettings.IsCPU)
        {
            var setting = ExtraSettings.AnimationData.CPUExtraSettings[settingIndex];

            AmountInputField.InputField.text = setting.AmountSpecification.ToString();
            StartFrameInputField.InputField.text = setting.StartFrame.ToString();

            // The options are rebuilt on each refresh, keeping only catalogue entries flagged for
            // CPU characters.
            OptionDropdownInput.ClearOptions();
            List<string> optionList = new List<string>();

            for(int i = 0; i < additionalOptions.Count; i++)
            {
                var extraValue = additionalOptions[i];

                if(!extraValue.OptionForCPUCharacter)
                    continue;

                optionList.Add(extraValue.OptionID.Value);
            }

            OptionDropdownInput.AddOptions(optionList);
            // The selection is the position of the setting's ID in the filtered list; IndexOf
            // gives -1 when the ID was filtered out or is missing.
            OptionDropdownInput.value = optionList.IndexOf(setting.SettingID.Value);
            OptionDropdownInput.RefreshShownValue();

            SettingNameLabel.text = setting.SettingID.Value + ItemNameConfigure(setting);
        }
        else
        {
            var setting = ExtraSettings.AnimationData.GeneralExtraSettings[settingIndex];

            AmountInputField.InputField.text = setting.AmountSpecification.ToString();
            StartFrameInputField.InputField.text = setting.StartFrame.ToString();

            // Same rebuild as the CPU branch, but it keeps only options flagged for the main
            // character.
            OptionDropdownInput.ClearOptions();
            List<string> optionList = new List<string>();

            for(int i = 0; i < additionalOptions.Count; i++)
            {
                var extraValue = additionalOptions[i];

                if(!extraValue.OptionForMainCharacter)
                    continue;

                optionList.Add(extraValue.OptionID.Value);
            }

            OptionDropdownInput.AddOptions(optionList);
            OptionDropdownInput.value = optionList.IndexOf(setting.SettingID.Value);
            OptionDropdownInput.RefreshShownValue();

            SettingNameLabel.text = setting.SettingID.Value + ItemNameConfigure(setting);
        }
    }

    public void RefreshUICall()
    {
        RefreshUI();
    }
    #endregion
    #region Contraction/Expansion
    /// <summary>
    /// expanded is set before ResizeList runs, so GetYSize already reports the new height to any
    /// code that reads it during that call.
    /// </summary>
    public void ToggleExpandElement(bool expand)
    {
        expanded = expand;

        ExtraSettings.ResizeList();

        if(expand)
        {
            // Expanding records this row's index as the owner's LastSelectedIndex; contracting
            // leaves it unchanged.
            ExtraSettings.LastSelectedIndex = settingIndex;
            ExpandElement();
        }
        else
        {
            ContractElement();
        }
    }

    private void ContractElement()
    {
        // Only the vertical size changes, and the contracted and expanded headers are swapped.
        Container.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, ContractedSize);

        HeaderContracted.SetActive(true);
        HeaderExpanded.SetActive(false);
    }

    private void ExpandElement()
    {
        Container.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, ExpandedSize);

        HeaderContracted.SetActive(false);
        HeaderExpanded.SetActive(true);
    }

    /// <summary>
    /// Returns the configured size for the current state instead of measuring Container.
    /// </summary>
    public float GetYSize()
    {
        if(expanded)
            return ExpandedSize;
        else
            return ContractedSize;
    }
    #endregion

    public void OnEnable()
    {
        // Reapplies the stored state; because OnDisable clears expanded, a re-enabled row always
        // comes back contracted and triggers ResizeList.
        ToggleExpandElement(expanded);
    }

    public void OnDisable()
    {
        // Resets the headers and the flag directly, without resizing Container or calling
        // ResizeList; the height is restored when OnEnable contracts the row.
        HeaderContracted.SetActive(true);
        HeaderExpanded.SetActive(false);
        expanded = false;
    }
}
