using System;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(PlayerManager))]
  public unsafe class PlayerManager_Prototype : ComponentPrototype<PlayerManager>
  {
    public PlayerRef PlayerRef;
    [MaxStringByteCount(62, "Unicode")]
    public string PlayerID;

    public override void Materialize(FrameBase frame, ref PlayerManager result, in PrototypeMaterializationContext context)
    {
      result.PlayerRef = PlayerRef;
      result.PlayerID = PlayerID;
    }
  }
}
