/*
 * Copies a boost volume's direction settings from the editor into the simulation's
 * SuperBoostVolume prototype. The entity reference is translated through the converter.
 */
namespace Quantum.Prototypes.Unity
{
	[System.Serializable]
	[Quantum.Prototype(typeof(global::Quantum.SuperBoostVolume))]
	public unsafe class SuperBoostVolume_Prototype : Quantum.PrototypeAdapter<global::Quantum.Prototypes.SuperBoostVolume_Prototype>
	{
		[Quantum.LocalReference]
		public global::EntityPrototype Entity;
		public global::Quantum.Prototypes.SuperBoostDirection_Prototype Direction;
		public sealed override global::Quantum.Prototypes.SuperBoostVolume_Prototype Convert(EntityPrototypeConverter converter)
		{
			global::Quantum.Prototypes.SuperBoostVolume_Prototype result = new global::Quantum.Prototypes.SuperBoostVolume_Prototype();
			// Only the entity reference needs the converter. Direction is already a simulation
			// prototype type and is assigned directly.
			converter.Convert(Entity, out result.Entity);
			result.Direction = this.Direction;
			return result;
		}
	}
}
