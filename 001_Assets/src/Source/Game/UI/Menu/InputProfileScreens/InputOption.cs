/*
 * One binding row for the profile screens, made of a name label, an icon, and the icon and warning
 * segments that the editors switch between.
 */
using Quantum;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class InputOption : UINavigationElement {
    public TMP_Text InputName;
    public Image InputIcon;

    public GameObject IconSegment;
    public GameObject WarningSegment;

    public void Initialize(string inputName) {
        InputName.text = inputName;
    }
}
