/*
 * Holds editor-set 3D joint settings for an entity and turns them into the simulation's
 * PhysicsJoints3D prototype. Each entry gets its own Convert call with the same converter, so
 * entity references inside joints resolve the same way as elsewhere.
 */
namespace Quantum.Prototypes.Unity
{
	[System.Serializable]
	[Quantum.Prototype(typeof(global::Quantum.PhysicsJoints3D))]
	public unsafe class PhysicsJoints3D_Prototype : Quantum.PrototypeAdapter<global::Quantum.Prototypes.PhysicsJoints3D_Prototype>
	{
		[Quantum.Inspector.DynamicCollection()]
		public global::Quantum.Prototypes.Unity.Joint3D_Prototype[] JointConfigs = System.Array.Empty<global::Quantum.Prototypes.Unity.Joint3D_Prototype>();
		public sealed override global::Quantum.Prototypes.PhysicsJoints3D_Prototype Convert(EntityPrototypeConverter converter)
		{
			return new global::Quantum.Prototypes.PhysicsJoints3D_Prototype
			{
				// Array.ConvertAll keeps the order and length of JointConfigs. The default empty
				// array therefore yields an empty result rather than a missing one.
				JointConfigs = System.Array.ConvertAll<global::Quantum.Prototypes.Unity.Joint3D_Prototype, global::Quantum.Prototypes.Joint3D_Prototype>(JointConfigs, x => { return x.Convert(converter); }),
			};
		}
	}
}
