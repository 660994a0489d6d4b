/*
 * Gathers an entity's base scale, three attribute prototypes and three modifier lists, and builds
 * the simulation's StatusEffectsModifiers prototype from them. Only the entity reference goes
 * through the converter. The attribute values and modifier arrays already use simulation prototype
 * types and are assigned directly.
 */
namespace Quantum.Prototypes.Unity
{
	[System.Serializable]
	[Quantum.Prototype(typeof(global::Quantum.StatusEffectsModifiers))]
	public unsafe class StatusEffectsModifiers_Prototype : Quantum.PrototypeAdapter<global::Quantum.Prototypes.StatusEffectsModifiers_Prototype>
	{
		[Quantum.LocalReference]
		public global::EntityPrototype Entity;
		public Photon.Deterministic.FP OriginalScale;
		public global::Quantum.Prototypes.StatusEffectAttribute_Prototype KnockbackAttribute;
		public global::Quantum.Prototypes.StatusEffectAttribute_Prototype DamageAttribute;
		public global::Quantum.Prototypes.StatusEffectAttribute_Prototype ScaleAttribute;
		/// <summary>
		/// The modifier lists start as empty arrays, so Convert never hands on a null array unless
		/// one is assigned later.
		/// </summary>
		[Quantum.Inspector.DynamicCollection()]
		public global::Quantum.Prototypes.StatusEffectAttributeModifier_Prototype[] KnockbackModifiers = System.Array.Empty<global::Quantum.Prototypes.StatusEffectAttributeModifier_Prototype>();
		[Quantum.Inspector.DynamicCollection()]
		public global::Quantum.Prototypes.StatusEffectAttributeModifier_Prototype[] DamageModifiers = System.Array.Empty<global::Quantum.Prototypes.StatusEffectAttributeModifier_Prototype>();
		[Quantum.Inspector.DynamicCollection()]
		public global::Quantum.Prototypes.StatusEffectAttributeModifier_Prototype[] ScaleModifiers = System.Array.Empty<global::Quantum.Prototypes.StatusEffectAttributeModifier_Prototype>();
		public sealed override global::Quantum.Prototypes.StatusEffectsModifiers_Prototype Convert(EntityPrototypeConverter converter)
		{
			global::Quantum.Prototypes.StatusEffectsModifiers_Prototype result = new global::Quantum.Prototypes.StatusEffectsModifiers_Prototype();
			// The converter writes the entity's map id into the result field; the remaining
			// assignments need no conversion.
			converter.Convert(Entity, out result.Entity);
			result.OriginalScale = this.OriginalScale;
			result.KnockbackAttribute = this.KnockbackAttribute;
			result.DamageAttribute = this.DamageAttribute;
			result.ScaleAttribute = this.ScaleAttribute;
			// Arrays are reference types, so the result shares these three modifier arrays with
			// this adapter. Changing an element through either side afterwards shows up in both.
			result.KnockbackModifiers = this.KnockbackModifiers;
			result.DamageModifiers = this.DamageModifiers;
			result.ScaleModifiers = this.ScaleModifiers;
			return result;
		}
	}
}
