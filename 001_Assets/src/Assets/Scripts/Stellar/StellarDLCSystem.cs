    public class StellarDLCSystem : StellarMonoBehaviour
    {
    }
