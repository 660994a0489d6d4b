using UnityEngine;
using UnityEngine.AddressableAssets;

[CreateAssetMenu(fileName = "SuperSpeedPreset", menuName = "Scriptable Objects/SuperSpeedPreset")]
public class SuperSpeedPreset : ScriptableObject
{
    public AssetReferenceGameObject TrailPrefab;
    public Color DuplicationColor1 = Color.white;
    public Color DuplicationColor2 = Color.white;
    public Color DuplicationColor3 = Color.white;
    public float DuplicationPower = 1f;
}
