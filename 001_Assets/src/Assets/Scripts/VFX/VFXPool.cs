/*
 * Round-robin pool of VFX objects: each Play uses the next object in order and wraps back to the
 * first, so with three objects the fourth Play reuses the first. Stop stops every object whose
 * owner matches the entity index.
 */
using Quantum;
using UnityEngine;

public class VFXPool : MonoBehaviour
{
    [ReadOnlyField]
    public HashString ID;

    [ReadOnlyField]
    public VFXObject[] VFXObjects;

    private int currentVFXIndex;

    public void Play(EntityRef entity, VFXPlayAttributes playAttributes)
    {
        VFXObjects[currentVFXIndex].Play(entity, playAttributes);
        currentVFXIndex++;

        if (currentVFXIndex >= VFXObjects.Length)
        {
            currentVFXIndex = 0;
        }
    }
    
    public void Stop(int entityIndex, VFXStopAttributes stopAttributes)
    {
        for (int vfxIndex = 0; vfxIndex < VFXObjects.Length; vfxIndex++)
        {
            if (VFXObjects[vfxIndex].OwnerIndex == entityIndex)
            {
                VFXObjects[vfxIndex].Stop(stopAttributes);
            }
        }
    }
}
