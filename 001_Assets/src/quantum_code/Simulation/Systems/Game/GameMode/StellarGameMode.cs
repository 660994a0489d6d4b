/*
 * Sets up a game mode's HUDs and camera: Init keeps the object across scene loads, initializes
 * each HUD and enables the default camera, while Reload resets each HUD and re-enables that camera
 * without initializing again.
 */
using Quantum;
using UnityEngine;

public class StellarGameMode : StellarMonoBehaviour
{
    [HideInInspector]
    public HashString GameModeID;
    public StellarGameModeHUD[] GameModeHUDs = new StellarGameModeHUD[0];
    
    public HashString DefaultCameraID = new HashString("StageCamera");

    public virtual void Init()
    {
        DontDestroyOnLoad(gameObject);

        for (int i = 0; i < GameModeHUDs.Length; i++)
        {
            GameModeHUDs[i].Initialize();
        }

        cameraSystem.EnableCustomCamera(DefaultCameraID, true);
    }

    public virtual void Clear() { }

    public virtual void Reload()
    {
        for (int i = 0; i < GameModeHUDs.Length; i++)
        {
            GameModeHUDs[i].Reload();
        }

        cameraSystem.EnableCustomCamera(DefaultCameraID, true);
    }
}
