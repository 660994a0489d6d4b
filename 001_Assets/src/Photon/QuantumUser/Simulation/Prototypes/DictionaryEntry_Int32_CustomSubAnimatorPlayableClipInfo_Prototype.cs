using System;

namespace Quantum.Prototypes
{
  [Serializable]
  public class DictionaryEntry_Int32_CustomSubAnimatorPlayableClipInfo_Prototype
  {
    public Int32 Key;
    public CustomSubAnimatorPlayableClipInfo_Prototype Value;
  }
}
