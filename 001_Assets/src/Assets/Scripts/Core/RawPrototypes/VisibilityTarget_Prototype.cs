/*
 * Configures how a visibility target's bounds are chosen and which systems it may alter. Convert
 * copies every setting, hidden runtime flags included, into the simulation's VisibilityTarget
 * prototype, translating only the entity reference.
 */
namespace Quantum.Prototypes.Unity
{
	[System.Serializable]
	[Quantum.Prototype(typeof(global::Quantum.VisibilityTarget))]
	public unsafe class VisibilityTarget_Prototype : Quantum.PrototypeAdapter<global::Quantum.Prototypes.VisibilityTarget_Prototype>
	{
		[Quantum.Inspector.HideInInspector()]
		[Quantum.LocalReference]
		public global::EntityPrototype Entity;
		/// <summary>
		/// Visible and BoundsInitialized are hidden from the inspector, yet Convert still copies
		/// them. Their stored values become the starting runtime state.
		/// </summary>
		[Quantum.Inspector.HideInInspector()]
		public global::Quantum.QBoolean Visible;
		[Quantum.Inspector.HideInInspector()]
		public global::Quantum.QBoolean BoundsInitialized;
		public global::Quantum.Prototypes.SimpleAABB_Prototype Bounds;
		public global::Quantum.QBoolean UseTriggerAsBounds;
		public global::Quantum.QBoolean AlterStateMachine;
		/// <summary>
		/// A plain integer copied as is. Convert applies no range check.
		/// </summary>
		public System.Int32 StateMachineUpdateCooldown;
		public global::Quantum.QBoolean AlterPhysicsBody;
		public global::Quantum.QBoolean AlterKinematicBody;
		public global::Quantum.QBoolean AlterTrigger;
		public global::Quantum.QBoolean AlterCombat;
		public sealed override global::Quantum.Prototypes.VisibilityTarget_Prototype Convert(EntityPrototypeConverter converter)
		{
			global::Quantum.Prototypes.VisibilityTarget_Prototype result = new global::Quantum.Prototypes.VisibilityTarget_Prototype();
			// After the entity is resolved, every field, hidden or not, passes across unchanged.
			converter.Convert(Entity, out result.Entity);
			result.Visible = Visible;
			result.BoundsInitialized = BoundsInitialized;
			result.Bounds = this.Bounds;
			result.UseTriggerAsBounds = UseTriggerAsBounds;
			result.AlterStateMachine = AlterStateMachine;
			result.StateMachineUpdateCooldown = this.StateMachineUpdateCooldown;
			result.AlterPhysicsBody = AlterPhysicsBody;
			result.AlterKinematicBody = AlterKinematicBody;
			result.AlterTrigger = AlterTrigger;
			result.AlterCombat = AlterCombat;
			return result;
		}
	}
}
