using Quantum;
using Quantum.Prototypes;
using Quantum.Prototypes.Unity;

/// <summary>
/// An Entity Component for <see cref="StateMachine_Prototype"/>.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class EntityComponentStateMachine : EntityComponentBase<Quantum.Prototypes.StateMachine_Prototype, Quantum.Prototypes.Unity.StateMachine_Prototype>
{
}
