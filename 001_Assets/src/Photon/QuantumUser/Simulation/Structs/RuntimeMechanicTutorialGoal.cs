using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct RuntimeMechanicTutorialGoal
  {
    public int ID;
    public int RequiredNotificationsToComplete;
  }
}
