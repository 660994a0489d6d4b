using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class SpeedRunnersBaseGameMode : BaseGameMode
  {
    public bool CheckpointsActive;

    public override bool IsCharacterAlive(Frame frame, EntityRef entity)
    {
      return frame.Unsafe.TryGetPointer(entity, out SpeedRunnersCharacter* character) && character->Alive;
    }
  }
}
