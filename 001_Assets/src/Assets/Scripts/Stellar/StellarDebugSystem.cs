    public class StellarDebugSystem : StellarMonoBehaviour
    {
    }
