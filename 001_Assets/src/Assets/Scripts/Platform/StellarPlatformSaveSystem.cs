/// <summary>
/// Base of the platforms' file storage. Each answer comes through StellarPlatformEvents. Without a storage, nothing
/// is found and nothing is kept.
/// </summary>
public class StellarPlatformSaveSystem : StellarMonoBehaviour
{
    public virtual void FileExists(string fileName) => StellarPlatformEvents.SaveDataExist?.Invoke(fileName, false);

    public virtual void SaveFile(string fileName, string data) => StellarPlatformEvents.SaveDataSaved?.Invoke(false);

    public virtual void LoadFile(string fileName) => StellarPlatformEvents.LoadedDataResult?.Invoke("");

    public virtual void DeleteFile(string fileName) { }
}
