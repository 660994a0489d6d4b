
/// <summary>
/// Steam DLC system that adds nothing to StellarPlatformDLCSystem.
/// </summary>
public class StellarSteamDLCSystem : StellarPlatformDLCSystem
{
    
}
