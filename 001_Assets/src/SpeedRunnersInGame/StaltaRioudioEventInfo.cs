using Quantum;

[System.Serializable]
public class StaltaRioudioEventInfo
{
    public HashString EventID;
    public int Priority;
}
