/*
 * Holds a velocity modifier's settings: axis values, a Y clamp, per-axis conditions, state-change
 * flags and per-entity target states. Convert copies them into the simulation's VelocityModifier
 * prototype. Only the entity reference goes through the converter. Nested settings and the
 * target-state array already use simulation prototype types and are assigned directly.
 */
namespace Quantum.Prototypes.Unity
{
	[System.Serializable]
	[Quantum.Prototype(typeof(global::Quantum.VelocityModifier))]
	public unsafe class VelocityModifier_Prototype : Quantum.PrototypeAdapter<global::Quantum.Prototypes.VelocityModifier_Prototype>
	{
		[Quantum.LocalReference]
		public global::EntityPrototype Entity;
		public global::Quantum.QBoolean Active;
		public global::Quantum.Prototypes.VelocityType_Prototype Type;
		public global::Quantum.Prototypes.VelocityOperation_Prototype OperationType;
		public Photon.Deterministic.FP XVelocityModifier;
		public Photon.Deterministic.FP YVelocityModifier;
		public Photon.Deterministic.FP MaxYClamp;
		public global::Quantum.Prototypes.VelocityModifierCondition_Prototype ApplyXVelocityCondition;
		public global::Quantum.Prototypes.VelocityModifierCondition_Prototype ApplyYVelocityCondition;
		public global::Quantum.QBoolean ResetMovesetLimiter;
		public global::Quantum.QBoolean ChangeState;
		[Quantum.Inspector.DynamicCollection()]
		public global::Quantum.Prototypes.TargetStatePerEntity_Prototype[] TargetStatePerEntity = System.Array.Empty<global::Quantum.Prototypes.TargetStatePerEntity_Prototype>();
		public sealed override global::Quantum.Prototypes.VelocityModifier_Prototype Convert(EntityPrototypeConverter converter)
		{
			global::Quantum.Prototypes.VelocityModifier_Prototype result = new global::Quantum.Prototypes.VelocityModifier_Prototype();
			converter.Convert(Entity, out result.Entity);
			result.Active = Active;
			result.Type = this.Type;
			result.OperationType = this.OperationType;
			result.XVelocityModifier = this.XVelocityModifier;
			result.YVelocityModifier = this.YVelocityModifier;
			result.MaxYClamp = this.MaxYClamp;
			result.ApplyXVelocityCondition = this.ApplyXVelocityCondition;
			result.ApplyYVelocityCondition = this.ApplyYVelocityCondition;
			// QBoolean values are copied by value whether or not the assignment is qualified with
			// this.
			result.ResetMovesetLimiter = ResetMovesetLimiter;
			result.ChangeState = ChangeState;
			// Assigning the array copies the reference, so the result and this adapter share the
			// same TargetStatePerEntity array.
			result.TargetStatePerEntity = this.TargetStatePerEntity;
			return result;
		}
	}
}
