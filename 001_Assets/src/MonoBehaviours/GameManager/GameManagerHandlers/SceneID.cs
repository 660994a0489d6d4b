/// <summary>
/// The names of the screen scenes that SceneLoader.LoadScreenScene loads
/// </summary>
public static class SceneID
{
    public const string ResultScreen = "ResultScreen";
}
