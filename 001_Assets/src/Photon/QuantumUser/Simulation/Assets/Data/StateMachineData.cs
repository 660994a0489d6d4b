using System;
using System.Collections.Generic;

namespace Quantum
{
  [Serializable]
  public unsafe partial class StateMachineData : AssetObject
  {
    public HashString InitialState;
    public AssetRef<State>[] States;

    /// <summary>Adds the machine's states to the dictionary, by the hash of their names.</summary>
    public void RetrieveStates(Frame frame, ref Dictionary<int, State> states)
    {
      foreach (AssetRef<State> stateRef in States ?? Array.Empty<AssetRef<State>>())
      {
        if (frame.TryFindAsset(stateRef, out State state))
        {
          states[state.Name.Hash] = state;
        }
      }
    }
  }
}
