/*
 * Describes a playable character as set in the editor and copies it into the simulation's
 * StellarCharacter prototype. Only the entity reference goes through the converter. Identity,
 * ownership, ordering, name and enable flags pass across as they are.
 */
namespace Quantum.Prototypes.Unity
{
	[System.Serializable]
	[Quantum.Prototype(typeof(global::Quantum.StellarCharacter))]
	public unsafe class StellarCharacter_Prototype : Quantum.PrototypeAdapter<global::Quantum.Prototypes.StellarCharacter_Prototype>
	{
		[Quantum.LocalReference]
		public global::EntityPrototype Entity;
		public global::Quantum.QBoolean Active;
		public EStellarCharacterId CharacterID;
		/// <summary>
		/// The limit is counted in bytes of the named encoding. Under Unicode, two bytes per UTF-16
		/// unit, 62 bytes allow 31 units.
		/// </summary>
		[Quantum.Inspector.MaxStringByteCount(62, "Unicode")]
		public System.String PlayerID;
		public Quantum.PlayerRef PlayerRef;
		public System.Int32 PartnerCharacterIndex;
		public System.Int32 SpawnOrder;
		/// <summary>
		/// Here the same 62-byte limit is measured in UTF-8. Plain ASCII text fits 62 characters,
		/// but multi-byte characters use up the limit faster.
		/// </summary>
		[Quantum.Inspector.MaxStringByteCount(62, "UTF-8")]
		public System.String Nickname;
		public global::Quantum.QBoolean StartDisabled;
		public sealed override global::Quantum.Prototypes.StellarCharacter_Prototype Convert(EntityPrototypeConverter converter)
		{
			global::Quantum.Prototypes.StellarCharacter_Prototype result = new global::Quantum.Prototypes.StellarCharacter_Prototype();
			converter.Convert(Entity, out result.Entity);
			// QBoolean is copied as a value, the same as the this-qualified assignments around it.
			result.Active = Active;
			result.CharacterID = this.CharacterID;
			result.PlayerID = this.PlayerID;
			result.PlayerRef = this.PlayerRef;
			result.PartnerCharacterIndex = this.PartnerCharacterIndex;
			result.SpawnOrder = this.SpawnOrder;
			result.Nickname = this.Nickname;
			result.StartDisabled = this.StartDisabled;
			return result;
		}
	}
}
