/*
 * Copies an NPC's active flag and difficulty from the editor into the simulation's StellarNPC
 * prototype. The entity reference is translated through the converter.
 */
namespace Quantum.Prototypes.Unity
{
	[System.Serializable]
	[Quantum.Prototype(typeof(global::Quantum.StellarNPC))]
	public unsafe class StellarNPC_Prototype : Quantum.PrototypeAdapter<global::Quantum.Prototypes.StellarNPC_Prototype>
	{
		[Quantum.LocalReference]
		public global::EntityPrototype Entity;
		public global::Quantum.QBoolean Active;
		public EStellarNPCDifficulty Difficulty;
		public sealed override global::Quantum.Prototypes.StellarNPC_Prototype Convert(EntityPrototypeConverter converter)
		{
			global::Quantum.Prototypes.StellarNPC_Prototype result = new global::Quantum.Prototypes.StellarNPC_Prototype();
			// The converter resolves the entity reference into the result's map id before the
			// plain fields are copied.
			converter.Convert(Entity, out result.Entity);
			result.Active = Active;
			result.Difficulty = this.Difficulty;
			return result;
		}
	}
}
