using Photon.Deterministic;

namespace Quantum
{
  public unsafe partial class EventSaveChapterBestTime : EventBase
  {
    public FP ChapterTime;
  }
}
