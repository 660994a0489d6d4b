/*
 * Puts a single CampaignBoss prototype on a GameObject.
 */
using Quantum;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentCampaignBoss : EntityComponentBase<Quantum.Prototypes.CampaignBoss_Prototype> {
}
