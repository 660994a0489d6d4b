using System;

namespace Quantum
{
  /// <summary>One section of a mechanic tutorial: the layout it loads and the goals to reach.</summary>
  [Serializable]
  public class MechanicTutorialSection
  {
    public string LayoutToLoad;
    public MechanicTutorialGoal[] GoalIDs;
  }
}
