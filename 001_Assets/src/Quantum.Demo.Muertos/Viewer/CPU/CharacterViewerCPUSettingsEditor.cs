/*
 * Edits the CPU opponent settings of the animation open in the animation editor: its initial
 * state, initial damage, spawn flag and a list of timed CPU actions. LoadStateAnimationsList
 * builds a state list with no repeated hashes from the character's original settings and then
 * fills the UI. Every handler reads and writes AnimationEditor.CurrentAnimation directly and calls
 * SaveChanges after an edit. Action rows come from a fixed pool of row components under
 * ActionListContainer, so the pool size caps how many actions can exist. ToggleCPUEditor shows or
 * hides the panel through Animator triggers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Quantum;

public class CharacterViewerCPUSettingsEditor : MonoBehaviour {

  public CharacterViewerAnimationEditor AnimationEditor;
  public TMP_Dropdown InitialStateDropdown;
  public TMP_Dropdown ActionStateDropdown;
  public TMP_InputField DamageInput;
  public TMP_InputField LoopsInput;
  public TMP_InputField StartFrameInput;
  public Animator Animator;

  /// <summary>
  /// Search bar paired with InitialStateDropdown: its filter narrows the dropdown options, and its
  /// search text picks the state in StateChanged.
  /// </summary>
  public StateDropdown InitialState;

  public GameObject ActionListContainer;
  public RectTransform PanelContainer;
  public RectTransform Content;
  public float ListControlSize;
  public float ContentExpandYSize;
  public float ContentYOffset;
  public Button AddButton;
  public Button RemoveButton;

  [NonSerialized]
  public List<HashString> StateList;

  [NonSerialized]
  public int LastSelectedIndex = -1;

  /// <summary>
  /// Last visibility requested through ToggleCPUEditor, kept so repeated requests are ignored.
  /// </summary>
  bool activeCPUEditor;
  /// <summary>
  /// Pool of row components; it is created empty in LoadStateAnimationsList and filled lazily in
  /// ShowCPUActions, so that method must run before the others that read it.
  /// </summary>
  List<CharacterViewerCPUActionElement> actionList;

  CharacterViewerCPU viewerCPU { get { return AnimationEditor.CharacterViewer.ViewerCPU; } }
  CharacterViewerCharacterData characterData { get { return AnimationEditor.CharacterViewer.ViewerCPU.CharacterData; } }

  public void LoadStateAnimationsList() {
    StateList = new List<HashString>();
    actionList = new List<CharacterViewerCPUActionElement>();

    // Several settings can share a state, so only the first HashString per StateHash is kept, in
    // OriginalSettings order; states A, B, A give [A, B].
    foreach (var stateAnimation in characterData.OriginalSettings) {
      var found = StateList.Exists(x => x.Hash == stateAnimation.StateHash);
      if (found == false) {
        StateList.Add(stateAnimation.State);
      }
    }
    ShowCPUActions();

    StateDropdownUpdate();
    UpdateCPUEditor();
  }

  /// <summary>
  /// Case-insensitive substring match that returns state names in StateList order; "jum" matches
  /// "Jump" and "DoubleJump", and an empty filter matches every name.
  /// </summary>
  public List<string> GetStateList(string input) {
    var filter = input.ToLower();
    StringComparison comparison = StringComparison.OrdinalIgnoreCase;

    List<string> returnList = new List<string>();
    foreach (var stateAnimation in StateList) {
      if (stateAnimation.Value.ToLower().Contains(filter, comparison)) {
        returnList.Add(stateAnimation.Value);
      }
    }
    return returnList;
  }

  public void UpdateCPUEditor() {
    StateDropdownUpdate();
    DamageInput.text = AnimationEditor.CurrentAnimation.CPUInitialDamage.ToString();
    ShowCPUActions();
    AnimationEditor.PositionPanel.SpawnCPUToggleGroup.SelectGroupToggle(AnimationEditor.CurrentAnimation.SpawnCPU ? 1 : 0);
    AnimationEditor.CharacterViewer.ToggleActiveCPUExtraSettingsCall(true);
  }

  public void ShowCPUActions() {
    // Sorting by StartFrame makes row i show the i-th action in time order, and the sorted order
    // is saved right away.
    AnimationEditor.CurrentAnimation.CPUActions.Sort(delegate (CharacterViewerCPUAction a, CharacterViewerCPUAction b) {
      return a.StartFrame.CompareTo(b.StartFrame);
    });
    AnimationEditor.SaveChanges();

    // Rows are gathered once, including inactive ones, and only while the pool is empty.
    if (actionList.Count < 1) {
      actionList = ActionListContainer.GetComponentsInChildren<CharacterViewerCPUActionElement>(true).ToList();
    }
    // With 5 pooled rows and 2 actions, rows 0 and 1 receive action indices 0 and 1, and rows 2 to
    // 4 are hidden.
    for (var i = 0; i < actionList.Count; i++) {
      if (i < AnimationEditor.CurrentAnimation.CPUActions.Count) {
        actionList[i].SetActionData(i);
      } else {
        actionList[i].gameObject.SetActive(false);
      }
    }
    ResizeList();
    ListControlRefresh();
  }

  /// <summary>
  /// Panel height is ListControlSize plus the height of each row that shows an action: 40 plus two
  /// rows of 30 gives 100. The rebuild then applies it to Content in the same frame.
  /// </summary>
  public void ResizeList() {
    var size = ListControlSize;
    for (var i = 0; i < AnimationEditor.CurrentAnimation.CPUActions.Count; i++) {
      size += actionList[i].GetYSize();
    }
    PanelContainer.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size);
    LayoutRebuilder.ForceRebuildLayoutImmediate(Content);
  }

  public void AddAction() {
    // No more actions than pooled rows can exist; ListControlRefresh disables the Add button at
    // the same limit.
    if (AnimationEditor.CurrentAnimation.CPUActions.Count >= actionList.Count) {
      return;
    }

    // A new action starts at frame 0. After the sort it lands at index 0, which LastSelectedIndex
    // points to, unless other actions also start at frame 0.
    CharacterViewerCPUAction cpuAction = new CharacterViewerCPUAction {
      StartFrame = 0,
      Loops = 0,
      State = viewerCPU.GetInitialStateHashstring()
    };
    AnimationEditor.CurrentAnimation.CPUActions.Add(cpuAction);
    LastSelectedIndex = 0;
    ShowCPUActions();
  }

  public void RemoveAction() {
    if (AnimationEditor.CurrentAnimation.CPUActions.Count < 1) {
      return;
    }
    if (LastSelectedIndex == -1) {
      return;
    }
    // LastSelectedIndex must be a valid index into CPUActions here; afterwards the selection moves
    // to the last remaining action, or to -1 when none remain.
    AnimationEditor.CurrentAnimation.CPUActions.RemoveAt(LastSelectedIndex);
    LastSelectedIndex = AnimationEditor.CurrentAnimation.CPUActions.Count - 1;
    ShowCPUActions();
  }

  void ListControlRefresh() {
    AddButton.interactable = AnimationEditor.CurrentAnimation.CPUActions.Count < actionList.Count;
    RemoveButton.interactable = AnimationEditor.CurrentAnimation.CPUActions.Count > 0;
  }

  public void StateChanged() {
    if (AnimationEditor.Active == false) {
      return;
    }
    // The state is found by its display name in the search bar; if no name matches, Find returns
    // the default HashString, and that value is stored.
    AnimationEditor.CurrentAnimation.CPUInitialState = StateList.Find(x => x.Value == InitialState.SearchbarText);
    InitialState.CurrentState = AnimationEditor.CurrentAnimation.CPUInitialState;
    AnimationEditor.SaveChanges();
  }

  public void StateDropdownUpdate() {
    InitialStateDropdown.ClearOptions();
    InitialStateDropdown.AddOptions(GetStateList(InitialState.SearchbarFilter.Filter));
    // The selected position is taken from StateList order, which matches the option order when the
    // filter lets every state through; a state that is not in the list gives -1.
    InitialStateDropdown.value = StateList.IndexOf(AnimationEditor.CurrentAnimation.CPUInitialState);
    InitialStateDropdown.RefreshShownValue();
  }

  public void RefreshStateLabel() {
    InitialState.CurrentState = AnimationEditor.CurrentAnimation.CPUInitialState;
  }

  /// <summary>
  /// Rebuilds the options only while the dropdown is open, so typing in the search bar narrows the
  /// visible list without changing the stored state.
  /// </summary>
  public void SelectStateFilter() {
    if (AnimationEditor.Active == false) {
      return;
    }
    if (InitialStateDropdown.IsExpanded == false) {
      return;
    }

    InitialStateDropdown.ClearOptions();
    InitialStateDropdown.AddOptions(GetStateList(InitialState.SearchbarFilter.Filter));
  }


  /// <summary>
  /// float.Parse throws on empty or non-numeric text, so the damage is neither changed nor saved in
  /// that case.
  /// </summary>
  public void DamageChanged(TMP_InputField inputField) {
    if (AnimationEditor.Active == false) {
      return;
    }
    AnimationEditor.CurrentAnimation.CPUInitialDamage = float.Parse(inputField.text.Trim());
    AnimationEditor.SaveChanges();
  }

  public void ToggleCPUEditor(bool active) {
    // Showing is refused while position options are inactive, but hiding is always allowed.
    if (AnimationEditor.ActivePositionOptions == false && active == true) {
      return;
    }

    if (active == activeCPUEditor) {
      return;
    }

    AnimationEditor.CharacterViewer.ToggleActiveCPUExtraSettingsCall(active);
    activeCPUEditor = active;
    if (active == true) {
      // The GameObject is activated before the Show trigger so the Animator can run. Each branch
      // resets the opposite trigger so a pending one cannot fire afterwards. Hiding only sets the
      // trigger and leaves the object active here.
      gameObject.SetActive(true);
      Animator.ResetTrigger("Hide");
      Animator.SetTrigger("Show");
    } else {
      Animator.ResetTrigger("Show");
      Animator.SetTrigger("Hide");
    }
  }

  /// <summary>
  /// Sets the flag that UpdateCPUEditor turns into toggle index 1 (spawn) or 0.
  /// </summary>
  public void ToggleCPU(bool active) {
    AnimationEditor.CurrentAnimation.SpawnCPU = active;
    AnimationEditor.SaveChanges();
  }
}
