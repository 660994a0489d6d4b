/*
 * Configures a switch, identified by a 64-character Quantum string, and copies it into the
 * simulation's TrapDoorSwitch prototype. Hidden runtime fields are copied along with the visible
 * settings, so whatever they hold in the asset reaches the simulation.
 */
namespace Quantum.Prototypes.Unity
{
	[System.Serializable]
	[Quantum.Prototype(typeof(global::Quantum.TrapDoorSwitch))]
	public unsafe class TrapDoorSwitch_Prototype : Quantum.PrototypeAdapter<global::Quantum.Prototypes.TrapDoorSwitch_Prototype>
	{
		[Quantum.LocalReference]
		public global::EntityPrototype Entity;
		/// <summary>
		/// IsOn is hidden from the inspector but still copied by Convert, so its stored value
		/// becomes the starting state.
		/// </summary>
		[Quantum.Inspector.HideInInspector()]
		public global::Quantum.QBoolean IsOn;
		public global::Quantum.QString64 SwitchID;
		/// <summary>
		/// The hash is not computed from SwitchID here. Convert copies whatever value is stored, so
		/// keeping it in step with SwitchID is up to other code.
		/// </summary>
		[Quantum.Inspector.HideInInspector()]
		public System.Int32 SwitchIDHash;
		public global::Quantum.Prototypes.TrapDoorSwitchActivationMode_Prototype ActivationMode;
		public Photon.Deterministic.FP FramesToDeactivate;
		[Quantum.Inspector.HideInInspector()]
		public Photon.Deterministic.FP RuntimeFramesToDeactivate;
		public sealed override global::Quantum.Prototypes.TrapDoorSwitch_Prototype Convert(EntityPrototypeConverter converter)
		{
			global::Quantum.Prototypes.TrapDoorSwitch_Prototype result = new global::Quantum.Prototypes.TrapDoorSwitch_Prototype();
			converter.Convert(Entity, out result.Entity);
			result.IsOn = IsOn;
			result.SwitchID = this.SwitchID;
			result.SwitchIDHash = this.SwitchIDHash;
			result.ActivationMode = this.ActivationMode;
			result.FramesToDeactivate = this.FramesToDeactivate;
			result.RuntimeFramesToDeactivate = this.RuntimeFramesToDeactivate;
			return result;
		}
	}
}
