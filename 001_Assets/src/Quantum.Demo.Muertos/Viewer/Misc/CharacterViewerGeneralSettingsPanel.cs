/*
 * Edits the general settings of the animation being viewed: state, loops, duration, play-all
 * delay, start frame, damage, fall speed and attack direction. LoadStateAnimationsList builds a
 * state list with no repeated hashes, takes the viewer's current animation as the edit target and
 * fills every field. Each change handler writes one value back and calls SaveChanges, but only
 * while AnimationEditor.Active. The state search bar lives on AnimationEditor.StateDropdown, while
 * the options appear in this panel's TMP dropdown. stateList exists only after
 * LoadStateAnimationsList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;
using Quantum;

public class CharacterViewerGeneralSettingsPanel : MonoBehaviour {

  public CharacterViewerAnimationEditor AnimationEditor;
  public TMP_Dropdown StateDropdown;
  public TMP_InputField LoopsInput;
  public TMP_InputField DurationInput;
  public TMP_InputField PlayAllDelayInput;
  public TMP_InputField StartFrameInput;
  public TMP_InputField DamageInput;
  public TMP_InputField FallSpeedInput;
  public CustomToggleGroup AttackDirectionToggleGroup;

  List<HashString> stateList;

  CharacterViewer characterViewer { get { return AnimationEditor.CharacterViewer; } }

  /// <summary>
  /// Prepares the toggle group that UpdateGeneralTab and AttackDirectionChanged read from and
  /// select.
  /// </summary>
  void Start() {
    AttackDirectionToggleGroup.Initialize();
  }

  public void LoadStateAnimationsList() {
    stateList = new List<HashString>();
    foreach (var stateAnimation in characterViewer.CharacterData.OriginalSettings) {
      // Keeps the first HashString for each StateHash, in OriginalSettings order.
      var found = stateList.Exists(x => x.Hash == stateAnimation.StateHash);
      if (found == false) {
        stateList.Add(stateAnimation.State);
      }
    }

    // The edit target is taken from the viewer before any field is filled, so the fields show that
    // animation's values.
    AnimationEditor.CurrentAnimation = characterViewer.CurrentAnimation;
    RefreshStateLabel();

    StateDropdownUpdate();
    UpdateGeneralTab();
  }

  public List<string> GetStateList(string input) {
    var filter = input.ToLower();
    StringComparison comparison = StringComparison.OrdinalIgnoreCase;

    List<string> returnList = new List<string>();
    foreach (var stateAnimation in stateList) {
      // Case-insensitive substring match; an empty filter returns every state name.
      if (stateAnimation.Value.ToLower().Contains(filter, comparison)) {
        returnList.Add(stateAnimation.Value);
      }
    }
    return returnList;
  }

  public void UpdateGeneralTab() {
    StateDropdownUpdate();
    LoopsInput.text = AnimationEditor.CurrentAnimation.TimesPlayed.ToString();
    DurationInput.text = AnimationEditor.CurrentAnimation.Duration.ToString();
    DamageInput.text = AnimationEditor.CurrentAnimation.Damage.ToString();
    FallSpeedInput.text = AnimationEditor.CurrentAnimation.FallSpeed.ToString();
    PlayAllDelayInput.text = AnimationEditor.CurrentAnimation.PlayAllDelay.ToString();
    StartFrameInput.text = AnimationEditor.CurrentAnimation.StateStartFrame.ToString();
    // The stored attack hash is turned into a toggle index by the viewer.
    var directionIndex = characterViewer.GetAttackDirectionIndex(AnimationEditor.CurrentAnimation.Attack);
    AttackDirectionToggleGroup.SelectGroupToggle(directionIndex);
    AnimationEditor.CharacterViewer.ToggleActiveGeneralExtraSettingsCall(true);
  }

  public void StateChanged(string option) {
    if(AnimationEditor.Active == false) {
      return;
    }
    // The state is looked up by its display name; a name with no match stores the default
    // HashString.
    AnimationEditor.CurrentAnimation.State = stateList.Find(x => x.Value == option);
    AnimationEditor.StateDropdown.CurrentState = AnimationEditor.CurrentAnimation.State;
    AnimationEditor.SaveChanges();
  }

  /// <summary>
  /// Uses the current search bar text as the chosen option.
  /// </summary>
  public void StateChanged() {
    StateChanged(AnimationEditor.StateDropdown.SearchbarText);
  }

  public void StateDropdownUpdate() {
    StateDropdown.ClearOptions();
    StateDropdown.AddOptions(GetStateList(AnimationEditor.StateDropdown.SearchbarFilter.Filter));
    // The position comes from stateList order, which matches the option order when the filter
    // passes every state; an unknown state gives -1.
    StateDropdown.value = stateList.IndexOf(AnimationEditor.CurrentAnimation.State);
    StateDropdown.RefreshShownValue();
  }

  public void RefreshAnimation() {
    // The viewer refreshes first, and then the edit target is read again, so the editor follows
    // the animation the viewer now holds.
    characterViewer.RefreshCurrentAnimation();
    AnimationEditor.CurrentAnimation = characterViewer.CurrentAnimation;
    RefreshStateLabel();
    UpdateGeneralTab();
  }

  public void RefreshStateLabel() {
    if (AnimationEditor.StateDropdown != null) {
      AnimationEditor.StateDropdown.CurrentState = AnimationEditor.CurrentAnimation.State;
    }
  }

  /// <summary>
  /// Narrows the options only while the dropdown is open; the stored state is unchanged.
  /// </summary>
  public void SelectStateFilter() {
    if (AnimationEditor.Active == false) {
      return;
    }
    if (StateDropdown.IsExpanded == false) {
      return;
    }

    StateDropdown.ClearOptions();
    StateDropdown.AddOptions(GetStateList(AnimationEditor.StateDropdown.SearchbarFilter.Filter));
  }

  public void LoopsChanged(TMP_InputField inputField) {
    if (AnimationEditor.Active == false) {
      return;
    }
    // int.Parse throws on empty or non-integer text, leaving the value unchanged and unsaved; the
    // handlers below parse the same way.
    AnimationEditor.CurrentAnimation.TimesPlayed = int.Parse(inputField.text.Trim());
    AnimationEditor.SaveChanges();
  }

  public void PlayAllDelayChanged(TMP_InputField inputField) {
    if (AnimationEditor.Active == false) {
      return;
    }
    AnimationEditor.CurrentAnimation.PlayAllDelay = int.Parse(inputField.text.Trim());
    AnimationEditor.SaveChanges();
  }

  public void StartFrameChanged(TMP_InputField inputField) {
    if (AnimationEditor.Active == false) {
      return;
    }
    AnimationEditor.CurrentAnimation.StateStartFrame = int.Parse(inputField.text.Trim());
    AnimationEditor.SaveChanges();
  }

  public void DurationChanged(TMP_InputField inputField) {
    if (AnimationEditor.Active == false) {
      return;
    }
    AnimationEditor.CurrentAnimation.Duration = int.Parse(inputField.text.Trim());
    AnimationEditor.SaveChanges();
  }

  public void DamageChanged(TMP_InputField inputField) {
    if (AnimationEditor.Active == false) {
      return;
    }
    // Damage and fall speed accept decimals through float.Parse; the earlier fields require whole
    // numbers.
    AnimationEditor.CurrentAnimation.Damage = float.Parse(inputField.text.Trim());
    AnimationEditor.SaveChanges();
  }

  public void FallSpeedChanged(TMP_InputField inputField) {
    if (AnimationEditor.Active == false) {
      return;
    }
    AnimationEditor.CurrentAnimation.FallSpeed = float.Parse(inputField.text.Trim());
    AnimationEditor.SaveChanges();
  }

  public void AttackDirectionChanged(int facingDirection) {
    if (AnimationEditor.Active == false) {
      return;
    }
    // When a toggle is selected, its index gives the attack hash and the facing direction is
    // stored. With none selected (-1), the attack is cleared to an empty HashString and the
    // orientation is left as it was.
    if (AttackDirectionToggleGroup.SelectedIndex != -1) {
      AnimationEditor.CurrentAnimation.Attack = characterViewer.GetAttackDirectionHash(AttackDirectionToggleGroup.SelectedIndex);
      AnimationEditor.CurrentAnimation.InstigatorOrientation = facingDirection;
    } else {
      AnimationEditor.CurrentAnimation.Attack = new HashString("");
    }
    AnimationEditor.SaveChanges();
  }
}
