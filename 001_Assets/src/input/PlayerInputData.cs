using System;

[Serializable]
public class PlayerInputData {
    /// <summary>
    /// Index of the player in the lobby.
    /// </summary>
    public int PlayerIndex;

    /// <summary>
    /// Index of the device used by the player.
    /// </summary>
    public int InputDeviceIndex;

    /// <summary>
    /// Index of the input profile used by the player.
    /// </summary>
    public int ProfileIndex;
}
