/*
 * Copies a visibility source's active flag and bounds into the simulation's VisibilitySource
 * prototype. The entity reference, hidden from the inspector, is still translated through the
 * converter.
 */
namespace Quantum.Prototypes.Unity
{
	[System.Serializable]
	[Quantum.Prototype(typeof(global::Quantum.VisibilitySource))]
	public unsafe class VisibilitySource_Prototype : Quantum.PrototypeAdapter<global::Quantum.Prototypes.VisibilitySource_Prototype>
	{
		[Quantum.Inspector.HideInInspector()]
		[Quantum.LocalReference]
		public global::EntityPrototype Entity;
		public global::Quantum.QBoolean Active;
		public global::Quantum.Prototypes.SimpleAABB_Prototype Bounds;
		public sealed override global::Quantum.Prototypes.VisibilitySource_Prototype Convert(EntityPrototypeConverter converter)
		{
			global::Quantum.Prototypes.VisibilitySource_Prototype result = new global::Quantum.Prototypes.VisibilitySource_Prototype();
			// The converter supplies the entity's map id. Bounds is already a simulation prototype
			// type and is assigned directly.
			converter.Convert(Entity, out result.Entity);
			result.Active = Active;
			result.Bounds = this.Bounds;
			return result;
		}
	}
}
