/*
 * Puts one NavMeshPathfinder prototype on a GameObject and lets a scene navmesh reference set its
 * initial target navmesh by name.
 */
using Quantum;
using Quantum.Inspector;
using UnityEngine;

[DisallowMultipleComponent]
public class EntityComponentNavMeshPathfinder : EntityComponentBase<Quantum.Prototypes.NavMeshPathfinder_Prototype> {
  /// <summary>
  /// The field stays editable only while the prototype's InitialTargetNavMesh id is 0; otherwise it
  /// is drawn read-only.
  /// </summary>
  [LocalReference]
  [DrawIf("Prototype.InitialTargetNavMesh.Id.Value", 0, DrawIfCompareOperator.Equal, DrawIfHideType.ReadOnly)]
  public MapNavMeshDefinition InitialTargetNavMeshReference;

  /// <summary>
  /// Copies the referenced navmesh's name into the prototype. A null reference leaves any existing
  /// name unchanged.
  /// </summary>
  public override void Refresh() {
    if (InitialTargetNavMeshReference != null) {
      Prototype.InitialTargetNavMeshName = InitialTargetNavMeshReference.name;
    }
  }
}
