/*
 * Binds an identifier to two scene objects, a normal one and an optional mirrored one. Whichever
 * object matches the facing direction copies a slot transform's pose and its active state.
 */
using System;
using UnityEngine;


[Serializable]
public class EntityProp
{
    public Quantum.HashString ID;

    public GameObject ObjectRef;
    public GameObject MirrorObjectRef;

    public EntityProp(string identifier, GameObject objectRef, GameObject mirrorObjectRef)
    {
        this.ID = new (identifier);

        this.ObjectRef = objectRef;
        this.MirrorObjectRef = mirrorObjectRef;
    }

    /// <summary>
    /// A facing of -1 drives the mirror object when one is set; any other facing, or a missing
    /// mirror, drives ObjectRef. Only the chosen object's pose is copied, and visibility is
    /// refreshed only when its active state differs from the slot's.
    /// </summary>
    public void UpdateTransform(Transform slotTransform, int facingDirection)
    {
        if(facingDirection == -1 && this.MirrorObjectRef != null)
        {
            this.MirrorObjectRef.transform.position = slotTransform.position;
            this.MirrorObjectRef.transform.rotation = slotTransform.rotation;
            this.MirrorObjectRef.transform.localScale = slotTransform.localScale;

            if(this.MirrorObjectRef.activeSelf != slotTransform.gameObject.activeSelf)
            {
                this.UpdateVisibility(slotTransform.gameObject.activeSelf, facingDirection);
            }
        }
        else if (this.ObjectRef != null)
        {
            this.ObjectRef.transform.position = slotTransform.position;
            this.ObjectRef.transform.rotation = slotTransform.rotation;
            this.ObjectRef.transform.localScale = slotTransform.localScale;

            if(this.ObjectRef.activeSelf != slotTransform.gameObject.activeSelf)
            {
                this.UpdateVisibility(slotTransform.gameObject.activeSelf, facingDirection);
            }
        }
    }

    /// <summary>
    /// Both objects are switched off first, so a change of facing never leaves the previously shown
    /// variant active; then only the chosen object takes the requested state.
    /// </summary>
    public void UpdateVisibility(bool visible, int facingDirection = 1)
    {
        if(this.ObjectRef != null)
        {
            this.ObjectRef.SetActive(false);
        }

        if(this.MirrorObjectRef != null)
        {
            this.MirrorObjectRef.SetActive(false);
        }

        if(facingDirection == -1 && this.MirrorObjectRef != null)
        {
            this.MirrorObjectRef.SetActive(visible);
        }
        else if(this.ObjectRef != null)
        {
            this.ObjectRef.SetActive(visible);
        }


    }

}
