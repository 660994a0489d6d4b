/*
 * Converts a trigger's editor state into the simulation's Trigger prototype. It translates every
 * entity reference it holds: its own entity, the list of bodies inside, and the enter and exit
 * entities. Each passes through the same converter, so all of them end up as map entity ids.
 */
namespace Quantum.Prototypes.Unity
{
	[System.Serializable]
	[Quantum.Prototype(typeof(global::Quantum.Trigger))]
	public unsafe class Trigger_Prototype : Quantum.PrototypeAdapter<global::Quantum.Prototypes.Trigger_Prototype>
	{
		[Quantum.Inspector.HideInInspector()]
		[Quantum.LocalReference]
		public global::EntityPrototype Entity;
		public global::Quantum.QBoolean Active;
		[Quantum.Inspector.DynamicCollection()]
		[Quantum.Inspector.HideInInspector()]
		[Quantum.LocalReference]
		public global::EntityPrototype[] BodiesInTrigger = System.Array.Empty<global::EntityPrototype>();
		[Quantum.Inspector.HideInInspector()]
		[Quantum.LocalReference]
		public global::EntityPrototype TriggerEnterEntity;
		[Quantum.Inspector.HideInInspector()]
		[Quantum.LocalReference]
		public global::EntityPrototype TriggerExitEntity;
		public sealed override global::Quantum.Prototypes.Trigger_Prototype Convert(EntityPrototypeConverter converter)
		{
			global::Quantum.Prototypes.Trigger_Prototype result = new global::Quantum.Prototypes.Trigger_Prototype();
			converter.Convert(Entity, out result.Entity);
			result.Active = Active;
			// Each body is converted on its own with a local out variable, because ConvertAll
			// needs a return value. Order and count are kept, so index i of the result matches
			// index i here.
			result.BodiesInTrigger = System.Array.ConvertAll<global::EntityPrototype, global::Quantum.MapEntityId>(BodiesInTrigger, x => { global::Quantum.MapEntityId y; converter.Convert(x, out y); return y; });
			// The enter and exit references are single entities converted the same way as the
			// trigger's own entity.
			converter.Convert(TriggerEnterEntity, out result.TriggerEnterEntity);
			converter.Convert(TriggerExitEntity, out result.TriggerExitEntity);
			return result;
		}
	}
}
