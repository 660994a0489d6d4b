using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial class State : AssetObject
  {
    public HashString Name;
    public AssetRef<StateBehaviour>[] BehaviourRefs;
    [NonSerialized]
    public StateBehaviour[] Behaviours;

    public override void Loaded(IResourceManager resourceManager)
    {
      BehaviourRefs = BehaviourRefs ?? Array.Empty<AssetRef<StateBehaviour>>();
      Behaviours = new StateBehaviour[BehaviourRefs.Length];
      for (int i = 0; i < BehaviourRefs.Length; i++)
      {
        Behaviours[i] = resourceManager.GetAsset(BehaviourRefs[i].Id) as StateBehaviour;
      }
    }
  }
}
