using System;

/// <summary>
/// A brainCloud environment (Dev, Production…) the game can connect to: the app and the server that answer it.
/// </summary>
[Serializable]
public class EnvironmentData
{
    public string ID;
    public string DispacherURL;
    public string AppId;
    public string AppSecret;
    public string AppVersion;
}
