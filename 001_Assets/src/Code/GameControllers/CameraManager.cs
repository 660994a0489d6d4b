/// <summary>Stores references to all game cameras and sets them up.</summary>
public class CameraManager : SRMonoBehaviour
{
    /// <summary>
    /// An array of references to all <see cref="StellarCamera"/> used by the game.
    /// Includes Cameras in the Base prefab and Stage prefabs.
    /// </summary>
    public StellarCamera[] Cameras = new StellarCamera[0];

    /// <summary>Initializes all game cameras.</summary>
    public void Initalize()
    {
        stellarCameraSystem.SetupCameras(Cameras);
    }
}
