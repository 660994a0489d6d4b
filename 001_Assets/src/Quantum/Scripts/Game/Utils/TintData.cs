using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "TintData", menuName = "Stellar/TintData")]
public class TintData : ScriptableObject
{
    public List<Tint> Tints = new List<Tint>();
}
