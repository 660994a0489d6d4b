/*
 * Edits the extra settings of a CharacterViewer's current animation, using either the CPU list or
 * the general list depending on IsCPU, and shows them through a fixed pool of child element
 * widgets found under SettingsContainer. Add and remove change AnimationData's list and re-sort it
 * by StartFrame; for the CPU list they also rebuild CPUInputFrames. RefreshData then repopulates
 * the pool and ResizeList resizes the panel and the scroll content. SetSettings must run and
 * Active must be true before OnEnable or RefreshData do anything, and SaveChanges writes
 * AnimationData back into the character's animation list.
 */
using System.Collections.Generic;
using System.Linq;
using Quantum;
using UnityEngine;
using UnityEngine.UI;

public class CharacterViewerExtraSettings : MonoBehaviour
{
    public CharacterViewerPanelType PanelType;
    public GameObject SettingsContainer;
    //Buttons
    public Button AddButton;
    public Button RemoveButton;
    //General Size
    public RectTransform Content;
    /// <summary>
    /// Base height that ResizeList starts from before adding each visible element's height.
    /// </summary>
    public float ListControlSize;
    /// <summary>
    /// Minimum height given to Content, so it does not shrink below this when there are few
    /// elements.
    /// </summary>
    public float ContentExpandYSize;
    /// <summary>
    /// Extra height added to Content only, after the panel has already been sized.
    /// </summary>
    public float ContentYOffset;

    [System.NonSerialized]
    public CharacterViewer CharacterViewer;
    [System.NonSerialized]
    public bool IsCPU;
    [System.NonSerialized]
    public bool Active;
    [System.NonSerialized]
    public int LastSelectedIndex;
    [System.NonSerialized]
    public CharacterViewerAnimationData AnimationData;

    public RectTransform PanelContainer;

    /// <summary>
    /// Pool filled once in Start, and its Count caps how many settings AddSetting allows; it stays
    /// null if no child elements are found.
    /// </summary>
    private List<CharacterViewerExtraSettingsElement> settingsList;
    /// <summary>
    /// Written by GetElementCount and read back through GetElementCountCall.
    /// </summary>
    private int elementCount;

    private void OnEnable()
    {
        if(!Active)
            return;

        // With no viewer set, AnimationData keeps whatever it held before.
        if(CharacterViewer != null)
            AnimationData = CharacterViewer.CurrentAnimation;

        if(AnimationData.CPUExtraSettings == null)
        {
            // The new list is set on CharacterViewer.CurrentAnimation, and RefreshData re-reads
            // AnimationData from there.
            CharacterViewer.CurrentAnimation.CPUExtraSettings = new List<CharacterViewerExtraSetting>();
            RefreshData();
        }

        if(AnimationData.GeneralExtraSettings == null)
        {
            CharacterViewer.CurrentAnimation.GeneralExtraSettings = new List<CharacterViewerExtraSetting>();
            RefreshData();
        }

        RefreshData();
    }

    public void RefreshCPUInputs()
    {
        // The frame list is rebuilt from scratch on every call, so stale frames from edited or
        // removed settings do not survive.
        AnimationData.CPUInputFrames.Clear();

        for(int i = 0; i < AnimationData.CPUExtraSettings.Count; i++)
        {
            //We're only interested in the UseItem option since it's the only one that has an input attached at given frame
            if(AnimationData.CPUExtraSettings[i].SettingID.Value != "UseItem")
                continue;

            AddCPUInputs(i);
        }

        // Start and end frames from different settings interleave: (start 5, amount 10) and (start
        // 8, amount 2) add 5, 15, 8, 10, which sorts to 5, 8, 10, 15.
        AnimationData.CPUInputFrames.Sort((a, b) => a.Frame.CompareTo(b.Frame));
    }

    private void AddCPUInputs(int index)
    {
        var extraSetting = AnimationData.CPUExtraSettings[index];
        // The start frame presses AbilityOne with both sticks at zero.
        var useItemInput = new CharacterViewerSimulatedInput()
        {
            Input = InputFlag.AbilityOne, RightDirectionalInput = new Vector2(0, 0), LeftDirectionalInput = new Vector2(0, 0)
        };
        var inputStart = new CharacterViewerInputFrames()
        {
            Frame = extraSetting.StartFrame, Inputs = new List<CharacterViewerSimulatedInput>() { useItemInput }
        };
        // The end frame has an empty input list, so the press lasts AmountSpecification frames;
        // the (int) cast drops any fraction, so start 12 with an amount of 4.7 ends at 16.
        var inputEnd = new CharacterViewerInputFrames()
        {
            Frame = extraSetting.StartFrame + (int)extraSetting.AmountSpecification, Inputs = new List<CharacterViewerSimulatedInput>()
        };

        AnimationData.CPUInputFrames.Add(inputStart);
        AnimationData.CPUInputFrames.Add(inputEnd);
    }

    private void Start()
    {
        // By default this skips inactive children, so only elements active at Start join the pool.
        var settingElements = SettingsContainer.GetComponentsInChildren<CharacterViewerExtraSettingsElement>();

        if(settingElements != null && settingElements.Length > 0)
            settingsList = settingElements.ToList();
    }

    public void SetSettings(CharacterViewer characterViewer, bool isCPU, RectTransform panel)
    {
        CharacterViewer = characterViewer;
        IsCPU = isCPU;
        PanelContainer = panel;
    }

    public void RefreshData()
    {
        // AnimationData is refreshed from the viewer before the list is populated and sized, so
        // both work on the same data.
        if(!Active || CharacterViewer == null)
            return;

        AnimationData = CharacterViewer.CurrentAnimation;

        PopulateListCall();
        ResizeList();
    }

    public void ResizeList()
    {
        if(!Active)
            return;

        // Panel height is ListControlSize plus the heights of the visible elements: 40 plus two
        // elements of 30 gives 100; with ContentYOffset 20 Content needs 120, but a
        // ContentExpandYSize of 200 raises it to 200.
        float size = ListControlSize;

        //Add the update settings elements sizes
        int count = GetElementCountCall();

        for(int i = 0; i < count; i++)
        {
            // count cannot exceed settingsList.Count because AddSetting refuses to grow past the
            // pool size.
            size += settingsList[i].GetYSize();
        }

        //Resize panel
        PanelContainer.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size);

        //Resize dynamic scroll
        size += ContentYOffset;

        if(size >= ContentExpandYSize)
        {
            Content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size);
        }
        else
        {
            Content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, ContentExpandYSize);
        }
        
        // The panel is rebuilt first and then its parent, so the parent's layout picks up the new
        // size in the same frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(PanelContainer);

        RectTransform rt = PanelContainer.parent.GetComponent<RectTransform>();
        if(rt != null)
            LayoutRebuilder.ForceRebuildLayoutImmediate(rt);
    }

    public void SaveChanges()
    {
        // The animation is matched by AnimationValue; with no match nothing is replaced, but the
        // refresh and save below still run.
        int index = CharacterViewer.CharacterData.Animations.FindIndex(x => x.AnimationValue == AnimationData.AnimationValue);

        if(index != -1)
            CharacterViewer.CharacterData.Animations[index] = AnimationData;

        CharacterViewer.RefreshCurrentAnimation();
        CharacterViewer.SetDataForSave(CharacterViewer.CharacterData.CharacterID);
    }

    /// <summary>
    /// Fresh lists are assigned in all three holders (this panel, the editor and the viewer), so
    /// none of them keeps old entries; only the list for the current IsCPU mode is reset.
    /// </summary>
    private void ResetChanges(CharacterViewerAnimationEditor editor)
    {
        if(IsCPU)
        {
            AnimationData.CPUExtraSettings = new List<CharacterViewerExtraSetting>();
            editor.CurrentAnimation.CPUExtraSettings = new List<CharacterViewerExtraSetting>();
            CharacterViewer.CurrentAnimation.CPUExtraSettings = new List<CharacterViewerExtraSetting>();

            AnimationData.CPUInputFrames = new List<CharacterViewerInputFrames>();
            editor.CurrentAnimation.CPUInputFrames = new List<CharacterViewerInputFrames>();
            CharacterViewer.CurrentAnimation.CPUInputFrames = new List<CharacterViewerInputFrames>();
        }
        else
        {
            AnimationData.GeneralExtraSettings = new List<CharacterViewerExtraSetting>();
            editor.CurrentAnimation.GeneralExtraSettings = new List<CharacterViewerExtraSetting>();
            CharacterViewer.CurrentAnimation.GeneralExtraSettings = new List<CharacterViewerExtraSetting>();
        }

        RefreshData();
    }

    #region Setting Elements Logic
    /// <summary>
    /// Stores the result in elementCount rather than returning it; a panel that is not Active
    /// reports 0.
    /// </summary>
    private void GetElementCount()
    {
        if(!Active)
        {
            elementCount = 0; return;
        }

        if(IsCPU)
        {
            elementCount = AnimationData.CPUExtraSettings.Count;
        }
        else
        {
            elementCount = AnimationData.GeneralExtraSettings.Count;
        }
    }

    /// <summary>
    /// Slots at or beyond the setting count are deactivated, and each slot below it is given its
    /// own index. Add stays usable while the count is below the pool size, and Remove while the
    /// count is above 0.
    /// </summary>
    private void PopulateList()
    {
        if(IsCPU)
        {
            for(int i = 0; i < settingsList.Count; i++)
            {
                if(i < AnimationData.CPUExtraSettings.Count)
                {
                    settingsList[i].SetExtraSettingData(i);
                }
                else
                {
                    settingsList[i].gameObject.SetActive(false);
                }
            }

            //Toggle add button when element count is less than capped value and toggle remove button if count is greater than 0
            if(AnimationData.CPUExtraSettings.Count < settingsList.Count)
                AddButton.interactable = true;
            else
                AddButton.interactable = false;

            if(AnimationData.CPUExtraSettings.Count > 0)
                RemoveButton.interactable = true;
            else
                RemoveButton.interactable = false;
        }
        else
        {
            for(int i = 0; i < settingsList.Count; i++)
            {
                if(i < AnimationData.GeneralExtraSettings.Count)
                {
                    settingsList[i].SetExtraSettingData(i);
                }
                else
                {
                    settingsList[i].gameObject.SetActive(false);
                }
            }

            //Toggle add button when element count is less than capped value and toggle remove button if count is greater than 0
            if(AnimationData.GeneralExtraSettings.Count < settingsList.Count)
                AddButton.interactable = true;
            else
                AddButton.interactable = false;

            if(AnimationData.GeneralExtraSettings.Count > 0)
                RemoveButton.interactable = true;
            else
                RemoveButton.interactable = false;
        }
    }

    /// <summary>
    /// The new entry starts at frame 0 with amount 0, and sorting by StartFrame places it among any
    /// other frame-0 entries.
    /// </summary>
    private void AddSetting()
    {
        if(IsCPU)
        {
            if(AnimationData.CPUExtraSettings.Count >= settingsList.Count)
                return;

            //Add new setting
            var setting = new CharacterViewerExtraSetting
            {
                SettingID = new HashString(""), StartFrame = 0, AmountSpecification = 0
            };
            AnimationData.CPUExtraSettings.Add(setting);
            AnimationData.CPUExtraSettings.Sort((a, b) => a.StartFrame.CompareTo(b.StartFrame));

            // Called after the sort so that the CPU input frames match the new list.
            RefreshCPUInputs();
        }
        else
        {
            if(AnimationData.GeneralExtraSettings.Count >= settingsList.Count)
                return;

            //Add new setting
            var setting = new CharacterViewerExtraSetting
            {
                SettingID = new HashString(""), StartFrame = 0, AmountSpecification = 0
            };
            AnimationData.GeneralExtraSettings.Add(setting);
            AnimationData.GeneralExtraSettings.Sort((a, b) => a.StartFrame.CompareTo(b.StartFrame));
        }

        LastSelectedIndex = 0;
        RefreshData();
    }

    private void RemoveSetting()
    {
        if(IsCPU)
        {
            if(AnimationData.CPUExtraSettings.Count < 1)
                return;

            // After removing the only entry, LastSelectedIndex becomes 1 - 1 = -1, and this guard
            // then blocks removal until AddSetting resets it to 0.
            if(LastSelectedIndex == -1)
                return;

            AnimationData.CPUExtraSettings.RemoveAt(LastSelectedIndex);
            LastSelectedIndex = AnimationData.CPUExtraSettings.Count - 1;

            // RefreshCPUInputs sorts its own frames, so calling it before the settings sort does
            // not change its result.
            RefreshCPUInputs();
            AnimationData.CPUExtraSettings.Sort((a, b) => a.StartFrame.CompareTo(b.StartFrame));
        }
        else
        {
            if(AnimationData.GeneralExtraSettings.Count < 1)
                return;

            if(LastSelectedIndex == -1)
                return;

            AnimationData.GeneralExtraSettings.RemoveAt(LastSelectedIndex);
            LastSelectedIndex = AnimationData.GeneralExtraSettings.Count - 1;
            AnimationData.GeneralExtraSettings.Sort((a, b) => a.StartFrame.CompareTo(b.StartFrame));
        }

        RefreshData();
    }

    /// <summary>
    /// Public wrappers that expose the private operations, for example to UI event bindings.
    /// </summary>
    public void ResetChangesCall(CharacterViewerAnimationEditor editor)
    {
        ResetChanges(editor);
    }

    public int GetElementCountCall()
    {
        GetElementCount();
        return elementCount;
    }

    public void PopulateListCall()
    {
        PopulateList();
    }

    public void AddSettingCall()
    {
        AddSetting();
    }

    public void RemoveSettingCall()
    {
        RemoveSetting();
    }
    #endregion
}
