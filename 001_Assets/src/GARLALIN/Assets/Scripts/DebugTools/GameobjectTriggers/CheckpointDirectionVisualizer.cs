using Quantum;
using UnityEngine;

/// <summary>
/// A debug tool to display lines indicating what the previous and next checkpoints are on the editor
/// (this is not a static, compound asset as the prev/next checkpoints for a given checkpoint could change mid-race
/// due to gamemodes shifting is/will_be_active conditions, etc)
/// </summary>
public class CheckpointDirectionVisualizer : MonoBehaviour
{
#if UNITY_EDITOR
    private void OnDrawGizmosSelected()
    {
        Checkpoint checkpointComponent = GetComponent<Checkpoint>();
        
        Gizmos.color = Color.yellow;
        
        /*
         * Whenever we have a nonzero checkpoint component index, we will draw a line to that checkpoint's index.
         * This will allow us to trace the next checkpoint much more quickly.
         */
        if (checkpointComponent.PreviousCheckpointIndex != 0)
        {
            FindObjectsByType<Checkpoint>(FindObjectsSortMode.InstanceID)
                .QuerySingle(iCheckpoint => iCheckpoint && (iCheckpoint.Index == checkpointComponent.PreviousCheckpointIndex))
                .IfSome(checkpointIndex => Gizmos.DrawLine(transform.position, checkpointIndex.transform.position));
        }
        
        Gizmos.color = Color.red;
        
        if (checkpointComponent.NextCheckpointIndex != 0)
        {
            FindObjectsByType<Checkpoint>(FindObjectsSortMode.InstanceID)
                .QuerySingle(iCheckpoint => iCheckpoint && (iCheckpoint.Index == checkpointComponent.NextCheckpointIndex))
                .IfSome(nextCheckpoint => Gizmos.DrawLine(transform.position, nextCheckpoint.transform.position));
        }
    }
#endif
}
