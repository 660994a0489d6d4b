/*
 * Routes simulation VFX events to configured entries. Each event's VFX ID is matched against the
 * entries' hashed IDs, and the matching entry plays or stops its pool and/or its single object.
 * When Entity is set, the manager reacts only to events for that entity's index; when it is null,
 * it reacts to all events. Subscription happens once, either in Awake or in an earlier explicit
 * Initialize call.
 */
using Quantum;
using UnityEngine;

public class VFXManager : MonoBehaviour
{
    public VFXEntry[] VFXEntries = new VFXEntry[] { };
	
	public EntityView Entity { get; set; }
	
	private bool initialized;
	
	private void Awake()
    {
        Initialize();
    }
    
    public void Initialize()
    {
        // The guard lets Initialize be called before Awake without subscribing the handlers twice.
        if (initialized)
        {
            return;
        }
	    
        initialized = true;
	    
        QuantumEvent.Subscribe<EventPlayVFX>(this, OnPlayVFX);
        QuantumEvent.Subscribe<EventStopVFX>(this, OnStopVFX);
        QuantumEvent.Subscribe<EventStopAllVFX>(this, OnStopAllVFX);
    }
	
	private void OnPlayVFX(EventPlayVFX callback)
	{
		if (Entity != null)
		{
			// Entities are compared by index alone.
			if (Entity.EntityRef.Index != callback.Entity.Index)
				return;
		}
		
		if (TryFindEntry(callback.VFXID, out VFXEntry VFXEntry))
		{
			VFXEntry.Play(callback.Entity, callback.PlayAttributes);
		}
	}
	
	private void OnStopVFX(EventStopVFX callback)
	{
		if (Entity != null)
		{
			if (Entity.EntityRef.Index != callback.EntityIndex)
				return;
		}
		
		if (TryFindEntry(callback.VFXID, out VFXEntry VFXEntry))
		{
			VFXEntry.Stop(callback.EntityIndex, callback.StopAttributes);
		}
	}
	
	private void OnStopAllVFX(EventStopAllVFX callback)
	{
		if (Entity != null)
		{
			if (Entity.EntityRef.Index != callback.EntityIndex)
				return;
		}
		
		// Stop-all sets fixed attributes for every entry: particles stop and objects are
		// deactivated.
		VFXStopAttributes stopAttributes = new VFXStopAttributes()
        {
			StopParticles = true,
			DeactivateGameObject = true,
		};
		
		for (int index = 0; index < VFXEntries.Length; index++)
        {
			VFXEntries[index].Stop(callback.EntityIndex, stopAttributes);
        }
	}

	/// <summary>
	/// The first entry whose ID hash equals vfxID wins; later duplicates are never reached.
	/// </summary>
	public bool TryFindEntry(int vfxID, out VFXEntry vfxEntry)
	{
		vfxEntry = default;

		for (int index = 0; index < VFXEntries.Length; index++)
		{
			if (VFXEntries[index].ID.Hash == vfxID)
			{
				vfxEntry = VFXEntries[index];
				return true;
			}
		}

		return false;
	}
}

[System.Serializable]
public struct VFXEntry
{
    [ReadOnlyField]
    public HashString ID;

    [ReadOnlyField]
    public VFXPool VFXPool;

    [ReadOnlyField]
    public VFXObject VFXObject;
	
	public void Play(EntityRef Entity, VFXPlayAttributes playAttributes)
    {
        if (VFXPool != null)
        {
            VFXPool.Play(Entity, playAttributes); 
        }

        if (VFXObject != null)
        {
            VFXObject.Play(Entity, playAttributes); 
        }
    }
    
    /// <summary>
    /// The single object is stopped regardless of entityIndex; only the pool filters by owner.
    /// </summary>
    public void Stop(int entityIndex, VFXStopAttributes stopAttributes)
    {
        if (VFXPool != null)
        {
            VFXPool.Stop(entityIndex, stopAttributes);
        }

        if (VFXObject != null)
        {
            VFXObject.Stop(stopAttributes);
        }
    }
}
