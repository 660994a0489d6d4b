/*
 * Stores save files as text under the platform's persistent data path and reports each result
 * through StellarPlatformEvents rather than return values. Writes run on a worker task, one at a
 * time. Requests that arrive during a write are queued by file name, and each finished write
 * starts the next queued one. Reads are synchronous and always raise LoadedDataResult, with an
 * empty string when the file is missing or unreadable.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

public class StellarPCSaveSystem : StellarPlatformSaveSystem
{
    /// <summary>
    /// Keyed by the unprocessed file name. A newer request for the same file replaces queued data
    /// that has not been written yet.
    /// </summary>
    private Dictionary<string, string> pendingSaves = new();
    private bool saving;

    public override void FileExists(string fileName)
    {
        bool result = File.Exists(ProcessFilePath(fileName));
        StellarPlatformEvents.SaveDataExist?.Invoke(fileName, result); 
    }

    public override void SaveFile(string fileName, string data)
    {
        AsyncSave(fileName, data);
    }

    /// <summary>
    /// async void, so callers cannot await it. Completion is known only through SaveDataSaved.
    /// </summary>
    private async void AsyncSave(string fileName, string data)
    {
        if(saving)
        {
            pendingSaves[fileName] = data;
            return;
        }

        fileName = ProcessFilePath(fileName);
        saving = true;

        bool success = false;

        try
        {
            // The folder is created before the write task starts, because FileMode.Create does not
            // create directories.
            string directoryPath = Path.GetDirectoryName(fileName);
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            await Task.Run(() =>
            {
                using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read))
                using (StreamWriter writer = new StreamWriter(fs))
                {
                    writer.Write(data);
                    success = true;
                }
            });
        }
        catch (System.Exception ex)
        {
            // Sharing violations are not logged but still report success as false.
            if (ex.Message.Contains("Sharing violation") == false)
            {
                Debug.LogError("Error while writing file: " + ex.Message);
            }
        }

        saving = false;

        StellarPlatformEvents.SaveDataSaved?.Invoke(success);
      
        if(pendingSaves.Count > 0)
        {
            // The queued entry with the alphabetically first name goes next. The chain repeats
            // until the queue is empty, because saving is cleared before SaveFile is called.
            KeyValuePair<string, string> kvp = pendingSaves.OrderBy(kvp => kvp.Key).First();
            pendingSaves.Remove(kvp.Key);
            SaveFile(kvp.Key, kvp.Value);
        }
    }

    public override void LoadFile(string fileName)
    {
        fileName = ProcessFilePath(fileName);

        FileStream fileStream = null;
        StreamReader streamReader = null;
        // Stays empty when the file is missing or the read throws, so listeners receive "" in both
        // cases.
        string dataToLoad = "";

        if (File.Exists(fileName))
        {
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);

                streamReader = new StreamReader(fileStream);

                dataToLoad = streamReader.ReadToEnd();
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error while reading XML file: " + e.Message + ". Details:" + e.InnerException);
            }
        }

        if (streamReader != null)
        {
            streamReader.Close();
        }

        if (fileStream != null)
        {
            fileStream.Close();
        }

        StellarPlatformEvents.LoadedDataResult?.Invoke(dataToLoad);
    }

    public override void DeleteFile(string fileName)
    {
        fileName = ProcessFilePath(fileName);
        File.Delete(fileName);
    }

    /// <summary>
    /// Joins with "/", for example a name of "slot1.sav" becomes "&lt;persistent
    /// path&gt;/slot1.sav".
    /// </summary>
    public string ProcessFilePath(string fileName)
    {
        string path = platformSystem.GetPersistentDataPath() + "/" + fileName;
        return path;
    }

}
