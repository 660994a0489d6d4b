/*
 * Asset that holds one character's ID, its list of animation settings and a second list of the
 * same type named OriginalSettings.
 */
using System.Collections.Generic;
using UnityEngine;
using Quantum;

[System.Serializable]
[CreateAssetMenu(fileName = "CharacterViewerCharacterData", menuName = "ScriptableObjects/CharacterViewer/CharacterData")]
public class CharacterViewerCharacterData : ScriptableObject
{
    public HashString CharacterID;
    public List<CharacterViewerAnimationData> Animations;
    public List<CharacterViewerAnimationData> OriginalSettings;
}
