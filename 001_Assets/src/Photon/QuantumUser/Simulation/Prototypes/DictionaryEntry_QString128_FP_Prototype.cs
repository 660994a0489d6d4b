using System;
using Photon.Deterministic;

namespace Quantum.Prototypes
{
  [Serializable]
  public class DictionaryEntry_QString128_FP_Prototype
  {
    public QString128 Key;
    public FP Value;
  }
}
