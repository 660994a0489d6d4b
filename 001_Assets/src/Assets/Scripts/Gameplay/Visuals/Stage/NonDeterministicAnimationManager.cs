/*
 * Fires Animator triggers from Quantum EventPlayNonDeterministicAnimation events. It reacts only
 * to events whose EntityRef matches this view's entity, and it receives nothing until Initialize
 * subscribes.
 */
using UnityEngine;
using Quantum;

public class NonDeterministicAnimationManager : MonoBehaviour
{

    public Animator Animator;
    public EntityView Entity;

    public void Initialize()
    {

        QuantumEvent.Subscribe<EventPlayNonDeterministicAnimation>(this, PlayAnimation);
    }

    private void PlayAnimation (EventPlayNonDeterministicAnimation callback)
    {
        if (Entity.EntityRef == callback.EntityRef)
        {
            Animator.SetTrigger(callback.TriggerID);
        }
    }
}
