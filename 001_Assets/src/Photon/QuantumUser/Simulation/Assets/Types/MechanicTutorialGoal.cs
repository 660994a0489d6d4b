using System;

namespace Quantum
{
  [Serializable]
  public class MechanicTutorialGoal
  {
    public int ID;
    public string LocalizationID;
    public int RequiredNotificationsToComplete;
  }
}
