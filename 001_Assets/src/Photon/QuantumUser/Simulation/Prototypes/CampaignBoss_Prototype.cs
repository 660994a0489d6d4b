using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(CampaignBoss))]
  public unsafe class CampaignBoss_Prototype : ComponentPrototype<CampaignBoss>
  {

    public override void Materialize(FrameBase frame, ref CampaignBoss result, in PrototypeMaterializationContext context)
    {
    }
  }
}
