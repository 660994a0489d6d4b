/*
 * Copies a shake effect's frame count, power and axis flags into the simulation's VisualShake
 * prototype. The entity reference is translated through the converter.
 */
namespace Quantum.Prototypes.Unity
{
	[System.Serializable]
	[Quantum.Prototype(typeof(global::Quantum.VisualShake))]
	public unsafe class VisualShake_Prototype : Quantum.PrototypeAdapter<global::Quantum.Prototypes.VisualShake_Prototype>
	{
		[Quantum.LocalReference]
		public global::EntityPrototype Entity;
		public Photon.Deterministic.FP ShakeFrames;
		public Photon.Deterministic.FP ShakePower;
		public global::Quantum.QBoolean ShakeHorizontally;
		public global::Quantum.QBoolean ShakeVertically;
		public sealed override global::Quantum.Prototypes.VisualShake_Prototype Convert(EntityPrototypeConverter converter)
		{
			global::Quantum.Prototypes.VisualShake_Prototype result = new global::Quantum.Prototypes.VisualShake_Prototype();
			// Only the entity reference needs the converter. ShakeFrames and ShakePower are
			// fixed-point values and are copied unchanged.
			converter.Convert(Entity, out result.Entity);
			result.ShakeFrames = this.ShakeFrames;
			result.ShakePower = this.ShakePower;
			result.ShakeHorizontally = ShakeHorizontally;
			result.ShakeVertically = ShakeVertically;
			return result;
		}
	}
}
