/*
 * Owns the in-memory save data and its round trip through the platform save system. Initialize
 * copies the default asset and starts a load whose result arrives through events. Data is filled
 * from the file, from a deep copy of the defaults when the file is empty, or from the defaults
 * after backing up a file that fails to parse. Settings are then applied and SaveDataReady is
 * raised. Save stamps the game version, shows the autosave icon until the platform reports the
 * write, and hands Data to the save system.
 */
using Quantum.Collections;
using System;
using UnityEngine;

/// <summary>
/// The SaveManager class. Handles every data of the save file.
/// </summary>
public class SaveManager : SRMonoBehaviour
{
    public DefaultSaveData DefaultSaveDataFile;

    [NonSerialized]
    public DefaultSaveData DefaultSaveData;
    [NonSerialized]
    public SaveData Data; //property to access save data
    /// <summary>
    /// Raw text reported by the platform load, kept alongside the parsed Data.
    /// </summary>
    [NonSerialized]
    public string EncryptedSaveData;
    public AutoSaveIcon AutoSaveIcon;

    const string saveFileName = "SaveData";

    StellarSaveSystem stellarSystem => StellarManager.Instance.SaveSystem;

    //Delegates used when the save is ready to be accessed
    public static event Action SaveDataReady;

    public void Initialize()
    {
        DefaultSaveData = Instantiate(DefaultSaveDataFile);
        LoadSaveData();
    }

    /// <summary>
    /// Save the internal data from SaveData to the file.
    /// </summary>
    public void Save()
    {
        Data.Version = StellarManager.Instance.GetFullGameVersion();
        AutoSaveIcon.Show();
        // HideAutoSaveIcon detaches itself on the first saved callback.
        StellarPlatformEvents.SaveDataSaved += HideAutoSaveIcon;
        stellarSystem.SaveData(Data, saveFileName);
        analyticsManager.AnalyticEngine.SaveAnalyticsData();
    }

    void HideAutoSaveIcon(bool success)
    {
        StellarPlatformEvents.SaveDataSaved -= HideAutoSaveIcon;
        AutoSaveIcon.Hide();
    }

    /// <summary>
    /// Load the internal data from the save file.
    /// </summary>
    public void LoadSaveData()
    {
        // Both handlers are attached before the load starts, and each one detaches after its first
        // call.
        StellarSaveSystem.LoadDataResult += LoadResult;
        StellarPlatformEvents.LoadedDataResult += EncryptedSave;
        stellarSystem.LoadData(saveFileName);
    }

    void EncryptedSave(string data)
    {
        StellarPlatformEvents.LoadedDataResult -= EncryptedSave;
        EncryptedSaveData = data;
    }

    void LoadResult(string data)
    {
        StellarSaveSystem.LoadDataResult -= LoadResult;

        // An empty result means there is no save yet. The defaults are deep-copied so edits don't
        // change DefaultSaveData, and they are written immediately.
        if (data == string.Empty)
        {
            Data = CopyUtility.DeepCopy(DefaultSaveData.SaveData);
            StellarPlatformEvents.SaveDataSaved += FirstSaveFileResult;
            Save();
            settingsManager.ApplySavedSettings();
            SaveDataReady?.Invoke();
            return;
        }

        try
        {
            Data = stellarSystem.StringToObject<SaveData>(data);
            SaveDataValidations();
            settingsManager.ApplySavedSettings();
        }
        catch
        {
            // Any failure while parsing backs up the file under the same name and falls back to
            // the defaults, so loading still ends with data and SaveDataReady.
            CustomLog.PrintError("IMPORTANT: Corrupted SaveData, a backup was generated. ALERT DEVELOPERS.", "");
            stellarSystem.BackupSave(saveFileName);
            Data = DefaultSaveData.SaveData;
            Save();
            settingsManager.ApplySavedSettings();
        }

        SaveDataReady?.Invoke();
    }

    void SaveDataValidations()
    {

    }

    void FirstSaveFileResult(bool success)
    {
        StellarPlatformEvents.SaveDataSaved -= FirstSaveFileResult;
        if (!success)
        {
            Debug.LogError("Error initializing save data");
        }
    }

    /// <summary>
    /// Ctrl+L writes the log file and opens the persistent data folder.
    /// </summary>
    private void Update()
    {
        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.L))
        {
            CustomLog.SaveFile();
            Application.OpenURL(stellarPlatformSystem.GetPersistentDataPath());
        }
    }
}
