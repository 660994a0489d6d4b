/*
 * Puts a single CampaignRaceGameModeManager prototype on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentCampaignRaceGameModeManager : EntityComponentBase<Quantum.Prototypes.CampaignRaceGameModeManager_Prototype> {
}
