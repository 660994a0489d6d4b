/*
 * Declares empty Xbox and Microsoft Store platform types that inherit all behaviour from their
 * Stellar base classes; the user and user-manager types have no base class and no members.
 */
namespace Platforms.Xbox
{
  public class MicrosoftStoreOnlineSystem : StellarPlatformOnlineSystem
  {
  }

  public class MicrosoftStoreSaveSystem : StellarPlatformSaveSystem
  {
  }

  public class MicrosoftStoreSystem : StellarPCSystem
  {
  }

  public class MicrosoftUserManager
  {

  }

  public class XboxControllerSystem : StellarMonoBehaviour
  {
  }

  public class XboxDLCSystem : StellarPlatformDLCSystem
  {   
  }

  public class XboxOnlineSystem : StellarPlatformOnlineSystem
  {
  }

  public class XboxSaveSystem : StellarPlatformSaveSystem
  {
  }

  public class XboxSystem : StellarPlatformSystem
  {
  }

  public class XboxUser
  {
  }

  public class XboxUserManager
  {
  }
}
