using UnityEngine;

/// <summary>
/// The save data that a first launch starts from.
/// </summary>
[CreateAssetMenu(fileName = "DefaultSaveData", menuName = "ScriptableObjects/Save/DefaultSaveData")]
public class DefaultSaveData : ScriptableObject
{
    public SaveData SaveData = new SaveData();
}
