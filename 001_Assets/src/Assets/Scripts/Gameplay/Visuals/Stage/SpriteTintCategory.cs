[System.Serializable]
public class SpriteTintCategory
{
    public string ID;
}
