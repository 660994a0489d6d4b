/*
 * Holds GameSpeedModifiersData as a Unity asset made from the editor menu, and Reset creates the
 * data only when it is missing.
 */
using Quantum;
using UnityEngine;

[CreateAssetMenu(menuName = "Quantum/GameSpeedModifiersData", order = -744)]
public class GameSpeedModifiersDataAsset : AssetBase
{
  public GameSpeedModifiersData Settings;

  public override AssetObject AssetObject => Settings;

  public override void Reset()
  {
    if (Settings == null) Settings = new GameSpeedModifiersData();
    base.Reset();
  }
}
