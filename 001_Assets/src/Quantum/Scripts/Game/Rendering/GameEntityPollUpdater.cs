/*
 * Base hook with an empty per-frame callback taking a frame and entity.
 */
using UnityEngine;
using Quantum;

public unsafe class GameEntityPollUpdater : MonoBehaviour
{
    public virtual void OnUpdate(Frame frame, GameEntity* gameEntity)
    {
    }

}
