using Steamworks;
using UnityEngine;

public class StellarSteamDLCSystem : StellarPlatformDLCSystem
{
    
}
