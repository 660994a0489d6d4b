using System;
using Photon.Deterministic;
using Quantum.Collections;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct Combat : IComponent
  {
    public EntityRef Entity;
    public QBoolean Active;
    public QListPtr<HurtBox> HurtBoxes;
    public QListPtr<HitBox> HitBoxes;
    public FP IntangibilityFrames;
    public FP InvincibilityFrames;

    public bool HasIntangibility() => IntangibilityFrames > 0;

    public bool HasInvincibility() => InvincibilityFrames > 0;
  }
}
