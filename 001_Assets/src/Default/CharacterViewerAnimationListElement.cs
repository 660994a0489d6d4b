/*
 * Base for one row of the animation list: it holds the row's label, animation, list index and
 * active flag, and leaves showing, selecting and highlighting to subclasses.
 */
using System;
using TMPro;
using UnityEngine;

public abstract class CharacterViewerAnimationListElement : MonoBehaviour
{
    public TMP_Text NameText;

    [NonSerialized] public CharacterViewerAnimationData AnimationData;
    [NonSerialized] public int Index;

    [NonSerialized] public bool Active;

    public abstract void LoadCharacterData(CharacterViewerAnimationData animationData);

    public abstract void Show(int index);

    public abstract void Select(bool selected);

    public abstract void Highlight(bool highlighted);
}
