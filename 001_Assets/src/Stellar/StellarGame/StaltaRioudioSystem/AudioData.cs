using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;

[CreateAssetMenu(fileName = "AudioData", menuName = "ScriptableObjects/AudioData", order = 1)]
public class AudioData : ScriptableObject
{
    public List<AssetReference> DefaultBanks = new List<AssetReference>();
    public AssetReference BaseCharacterAudioBank;
    public AssetReference BaseStageAudioBank;
    public List<StageMusicData> StagesMusic = new List<StageMusicData>();

    [Tooltip("Plays this music in every stage when not empty")]
    public string ForceStageMusic = "";

    public StageMusicData GetStageMusicData(string musicID)
    {
        for (int i = 0; i < StagesMusic.Count; i++)
        {
            if (StagesMusic[i].ID == musicID)
            {
                return StagesMusic[i];
            }
        }
        return null;
    }
}
