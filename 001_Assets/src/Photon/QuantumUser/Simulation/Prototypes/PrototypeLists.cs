using Quantum.Collections;

namespace Quantum.Prototypes
{
  /// <summary>Materializes the list fields of prototypes into lists allocated on the frame (none for an empty field).</summary>
  public static class PrototypeLists
  {
    public static QList<T> Materialize<T>(FrameBase frame, IStructPrototype<T>[] prototypes, in PrototypeMaterializationContext context) where T : unmanaged
    {
      if (prototypes == null || prototypes.Length == 0)
      {
        return default;
      }
      QList<T> list = frame.AllocateList<T>(prototypes.Length);
      for (int i = 0; i < prototypes.Length; i++)
      {
        T item = default;
        prototypes[i].Materialize(frame, ref item, in context);
        list.Add(item);
      }
      return list;
    }

    public static QList<EntityRef> Materialize(FrameBase frame, MapEntityId[] entities, in PrototypeMaterializationContext context)
    {
      if (entities == null || entities.Length == 0)
      {
        return default;
      }
      QList<EntityRef> list = frame.AllocateList<EntityRef>(entities.Length);
      for (int i = 0; i < entities.Length; i++)
      {
        PrototypeValidator.FindMapEntity(entities[i], in context, out EntityRef item);
        list.Add(item);
      }
      return list;
    }

    public static QList<T> Materialize<T>(FrameBase frame, T[] values) where T : unmanaged
    {
      if (values == null || values.Length == 0)
      {
        return default;
      }
      QList<T> list = frame.AllocateList<T>(values.Length);
      for (int i = 0; i < values.Length; i++)
      {
        list.Add(values[i]);
      }
      return list;
    }
  }
}
