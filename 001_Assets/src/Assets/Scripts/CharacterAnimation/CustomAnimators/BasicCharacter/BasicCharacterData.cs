using UnityEngine;

/// <summary>
/// The animation clips of a character's visuals prefab, for its main animator and each of its sub animators
/// </summary>
public class BasicCharacterData : MonoBehaviour
{
    [System.Serializable]
    public struct BasicCharacterClipsData
    {
        public string ClipName;
        public AnimationClipDataAsset ClipData;
    }

    [System.Serializable]
    public struct BasicCharacterSubAnimClipsData
    {
        public string SubAnimatorId;
        public BasicCharacterClipsData[] AnimationClips;
    }

    public BasicCharacterClipsData[] AnimationClips = new BasicCharacterClipsData[0];
    public BasicCharacterSubAnimClipsData[] SubAnimationClips = new BasicCharacterSubAnimClipsData[0];
}
