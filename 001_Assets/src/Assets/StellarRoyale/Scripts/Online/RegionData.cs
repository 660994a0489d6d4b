using System;
using System.Collections.Generic;
using UnityEngine.Localization;

/// <summary>
/// A Photon region the player can choose: its name, its code, the letter it adds to room ids,
/// and the other regions from the nearest to the farthest.
/// </summary>
[Serializable]
public class RegionData
{
    public LocalizedString RegionName;
    public string PhotonCode;
    public string PasswordLetter;
    public List<string> RegionsSortByProximity = new List<string>();
}
