using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct Blastzone : IComponent
  {
    public QBoolean TriggerEnabled;

    public static bool TryFind(Frame frame, out Blastzone* blastzone)
    {
      ComponentFilter<Blastzone> filter = frame.Filter<Blastzone>();
      return filter.NextUnsafe(out _, out blastzone);
    }
  }
}
