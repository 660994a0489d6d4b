/*
 * Component grouping a character's main Animator, its target rig, basic character data, and
 * sub-animator outputs, each with an id, rig and Animator.
 */
using UnityEngine;
using Quantum;

public class CharacterVisualsData : MonoBehaviour
{
    [System.Serializable]
    public struct SubAnimatorOutput
    {
        public string SubAnimatorId;
        public HashString TargetRig;
        public Animator Animator;
    }

    public HashString TargetRig;
    public Animator MainAnimator;
    public BasicCharacterData BasicCharacterData;
    public SubAnimatorOutput[] SubAnimators;
}
