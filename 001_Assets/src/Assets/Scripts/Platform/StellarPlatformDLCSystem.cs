/// <summary>
/// Base of the platforms' DLC systems.
/// </summary>
public class StellarPlatformDLCSystem : StellarMonoBehaviour
{
}
