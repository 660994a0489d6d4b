using UnityEngine;

    /// <summary>
    /// Keeps objects in files through the platform's save system, as JSON.
    /// </summary>
    public class StellarSaveSystem : StellarMonoBehaviour
    {
        public delegate void OnLoadDataResult(string data);

        #region EVENT LISTENERS

        public static OnLoadDataResult LoadDataResult;

        #endregion

        private string lastLoadedData = "";

        private int pendingLoads = 0;

        public void SaveData(object data, string fileName)
        {
            platformSystem.SaveSystem.SaveFile(fileName, JsonUtility.ToJson(data, true));
        }

        public void LoadData(string fileName)
        {
            if (pendingLoads++ == 0)
                StellarPlatformEvents.LoadedDataResult += DataLoaded;
            platformSystem.SaveSystem.LoadFile(fileName);
        }

        private void DataLoaded(string data)
        {
            if (--pendingLoads == 0)
                StellarPlatformEvents.LoadedDataResult -= DataLoaded;
            lastLoadedData = data;
            LoadDataResult?.Invoke(data);
        }

        public T StringToObject<T>(string data)
        {
            return JsonUtility.FromJson<T>(data);
        }

        /// <summary>
        /// Keeps the file as it was last loaded beside it, under the name fileName_Backup.
        /// </summary>
        public void BackupSave(string fileName)
        {
            platformSystem.SaveSystem.SaveFile(fileName + "_Backup", lastLoadedData);
        }
    }
