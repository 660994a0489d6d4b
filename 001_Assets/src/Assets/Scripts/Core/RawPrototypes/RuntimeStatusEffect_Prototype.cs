/*
 * Carries editor-set values for one status effect instance and copies them into the simulation's
 * RuntimeStatusEffect prototype. Only the origin entity reference needs translating through the
 * converter; every other field passes across unchanged.
 */
namespace Quantum.Prototypes.Unity
{
	[System.Serializable]
	[Quantum.Prototype(typeof(global::Quantum.RuntimeStatusEffect))]
	public unsafe class RuntimeStatusEffect_Prototype : Quantum.PrototypeAdapter<global::Quantum.Prototypes.RuntimeStatusEffect_Prototype>
	{
		[Quantum.LocalReference]
		public global::EntityPrototype OriginEntity;
		public System.Int32 NameId;
		public System.Int32 Type;
		public System.Int32 OriginId;
		public global::Quantum.AssetRefStatusEffectBase StatusEffectData;
		public Photon.Deterministic.FP RemainingFrames;
		public sealed override global::Quantum.Prototypes.RuntimeStatusEffect_Prototype Convert(EntityPrototypeConverter converter)
		{
			global::Quantum.Prototypes.RuntimeStatusEffect_Prototype result = new global::Quantum.Prototypes.RuntimeStatusEffect_Prototype();
			// The converter turns the EntityPrototype reference into the result's entity id,
			// writing it straight into the field through the out parameter.
			converter.Convert(OriginEntity, out result.OriginEntity);
			result.NameId = this.NameId;
			result.Type = this.Type;
			result.OriginId = this.OriginId;
			result.StatusEffectData = this.StatusEffectData;
			result.RemainingFrames = this.RemainingFrames;
			return result;
		}
	}
}
