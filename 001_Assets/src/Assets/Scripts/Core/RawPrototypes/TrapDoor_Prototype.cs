/*
 * Configures a trap door that names the switch it reacts to and its off and on rotations and
 * speed. Convert copies all of this into the simulation's TrapDoor prototype, translating only the
 * entity reference.
 */
namespace Quantum.Prototypes.Unity
{
	[System.Serializable]
	[Quantum.Prototype(typeof(global::Quantum.TrapDoor))]
	public unsafe class TrapDoor_Prototype : Quantum.PrototypeAdapter<global::Quantum.Prototypes.TrapDoor_Prototype>
	{
		[Quantum.LocalReference]
		public global::EntityPrototype Entity;
		public global::Quantum.QString64 SwitchIDToReact;
		/// <summary>
		/// Like the switch's hash, this value is copied as stored. Nothing here derives it from
		/// SwitchIDToReact.
		/// </summary>
		[Quantum.Inspector.HideInInspector()]
		public System.Int32 SwitchIDToReactHash;
		[Quantum.Inspector.HideInInspector()]
		public global::Quantum.QBoolean IsOn;
		public Photon.Deterministic.FP OffRotation;
		public Photon.Deterministic.FP OnRotation;
		public Photon.Deterministic.FP RotationSpeed;
		public sealed override global::Quantum.Prototypes.TrapDoor_Prototype Convert(EntityPrototypeConverter converter)
		{
			global::Quantum.Prototypes.TrapDoor_Prototype result = new global::Quantum.Prototypes.TrapDoor_Prototype();
			// The entity reference goes through the converter. Every field after it, hidden ones
			// included, is copied unchanged.
			converter.Convert(Entity, out result.Entity);
			result.SwitchIDToReact = this.SwitchIDToReact;
			result.SwitchIDToReactHash = this.SwitchIDToReactHash;
			result.IsOn = IsOn;
			result.OffRotation = this.OffRotation;
			result.OnRotation = this.OnRotation;
			result.RotationSpeed = this.RotationSpeed;
			return result;
		}
	}
}
