/*
 * Keeps the game entity editor's settings and named workspaces (lists of entity names) in two
 * separate save files. The constructor loads both files or falls back to defaults, so every
 * instance has data before any getter runs. Workspace calls on the outer class pass through to the
 * workspace container struct, which finds workspaces by exact, case-sensitive name. Nothing is
 * written to disk until SaveData, SaveWorkspaces or SaveAll is called.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class GameEntityEditorSave
{
	/// <summary>
	/// Both paths start one level above Application.dataPath, so the files sit outside the Assets
	/// folder.
	/// </summary>
	private static string gameEntityEditorSavePath = Path.Combine (Application.dataPath, "..", "Dev/GameEntityEditor/GameEntityEditorSave.dev");
	private static string workspacesSavePath = Path.Combine (Application.dataPath, "..", "Dev/GameEntityEditor/WorkspacesSave.dev");

	private GameEntityEditorSaveData Data;
	private GameEntityEditorWorkspaces WorkspacesData;

	public GameEntityEditorSave () {
		LoadData();
	}

    /// <summary>
    /// Data is a struct field, so the setter changes the stored copy directly and SaveData writes
    /// the new value.
    /// </summary>
    public PreviewElementsMask StatePreviewVisibleElements { get => Data.StatePreviewVisibleElements; set => Data.StatePreviewVisibleElements = value; }
    public string CurrentWorkspace { get => Data.CurrentWorkspace; set => Data.CurrentWorkspace = value; }

    public void SaveAll () {
		SaveData();
		SaveWorkspaces();
	}
	public void SaveData () {
		DevSaveManager.Save<GameEntityEditorSaveData>(Data, gameEntityEditorSavePath);
	}
	public void SaveWorkspaces () {
		DevSaveManager.Save<GameEntityEditorWorkspaces>(WorkspacesData, workspacesSavePath);
	}
	public void LoadData () {
		if (!File.Exists(gameEntityEditorSavePath)) {
			Data = GameEntityEditorSaveData.Default();
		} else {
			Data = DevSaveManager.Load<GameEntityEditorSaveData>(gameEntityEditorSavePath);
		}

		// A missing file gives an empty workspace list; the early return skips the load below.
		if (!File.Exists(workspacesSavePath)) {
			WorkspacesData = GameEntityEditorWorkspaces.Default();
			return;
		}

		WorkspacesData = DevSaveManager.Load<GameEntityEditorWorkspaces>(workspacesSavePath);
	}

    /// <summary>
    /// Builds a new list of names sorted with string.CompareTo, e.g. stored "b", "a" come back as
    /// "a", "b"; changing it does not touch the stored workspaces.
    /// </summary>
    public List<string> GetWorkspaces () {
        List<string> workspaceList = new List<string>();

        if (WorkspacesData.Workspaces == null)
            WorkspacesData.Workspaces = new List<GameEntityEditorWorkspaceData>();

        for (int i = 0; i < WorkspacesData.Workspaces.Count; i++) {
            workspaceList.Add(WorkspacesData.Workspaces[i].Name);
        }
        workspaceList.Sort((a, b) => a.CompareTo(b));

        return workspaceList;
    }
    public bool CreateNewWorkspace (string workspaceName) {
        if (WorkspacesData.Workspaces == null)
            WorkspacesData.Workspaces = new List<GameEntityEditorWorkspaceData>();

        // Returns false when the name is already taken, so names stay unique.
        return WorkspacesData.CreateNewWorkspace(workspaceName);
    }
    public bool DeleteWorkspace (string workspaceName) {
        if (WorkspacesData.Workspaces == null)
            WorkspacesData.Workspaces = new List<GameEntityEditorWorkspaceData>();

        return WorkspacesData.DeleteWorkspace(workspaceName);
    }
    public bool AddEntityToWorkspace(string workspaceName, string entityName) {
        return WorkspacesData.AddEntityToWorkspace(workspaceName, entityName);
    }
    public bool RemoveEntityFromWorkspace(string workspaceName, string entityName) {
        return WorkspacesData.RemoveEntityFromWorkspace(workspaceName, entityName);
    }

    public List<string> GetWorkspaceEntities (string workspaceName) {
        return WorkspacesData.GetWorkspaceEntities(workspaceName);
    }
}

public struct GameEntityEditorSaveData
{
	public PreviewElementsMask StatePreviewVisibleElements;
	public string CurrentWorkspace;

	public static GameEntityEditorSaveData Default()
	{
		GameEntityEditorSaveData data = new GameEntityEditorSaveData();

		// ~0 sets every bit, so every flag in the mask starts on.
		data.StatePreviewVisibleElements = (PreviewElementsMask)~0;
		data.CurrentWorkspace = "Default";

		return data;
	}
}
public struct GameEntityEditorWorkspaces {
    public List<GameEntityEditorWorkspaceData> Workspaces;

	public static GameEntityEditorWorkspaces Default () {
		GameEntityEditorWorkspaces data = new GameEntityEditorWorkspaces();

		data.Workspaces = new List<GameEntityEditorWorkspaceData>();

		return data;
	}

    /// <summary>
    /// Names are compared with ==, which is ordinal and case-sensitive, so "Default" and "default"
    /// may both exist.
    /// </summary>
    public bool CreateNewWorkspace (string workspaceName) {
        bool nameAlreadyExists = false;

        for (int i = 0; i < Workspaces.Count; i++) {
            if (workspaceName == Workspaces[i].Name) {
                nameAlreadyExists = true;
                break;
			}
		}

        if (nameAlreadyExists)
            return false;

        Workspaces.Add(new GameEntityEditorWorkspaceData(workspaceName));

        return true;
    }
    /// <summary>
    /// Removes the first match only; unique names mean there is at most one.
    /// </summary>
    public bool DeleteWorkspace(string workspaceName) {
        for (int i = 0; i < Workspaces.Count; i++) {
            if (workspaceName == Workspaces[i].Name) {
                Workspaces.RemoveAt(i);
                return true;
            }
        }

        return false;
    }
    public bool AddEntityToWorkspace(string workspaceName, string entityName) {
        for (int i = 0; i < Workspaces.Count; i++) {
            if (workspaceName == Workspaces[i].Name) {
                // The list indexer returns a copy of the struct, but the copy holds the same
                // Entities list, so the added name reaches the stored workspace.
                Workspaces[i].AddEntity(entityName);
                return true;
            }
        }

        return false;
    }
    public bool RemoveEntityFromWorkspace(string workspaceName, string entityName) {
        for (int i = 0; i < Workspaces.Count; i++) {
            if (workspaceName == Workspaces[i].Name) {
                Workspaces[i].RemoveEntity(entityName);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the stored list itself, so caller changes end up in what SaveWorkspaces writes; an
    /// unknown name gets a fresh empty list that is not stored.
    /// </summary>
    public List<string> GetWorkspaceEntities (string workspaceName) {
        for (int i = 0; i < Workspaces.Count; i++) {
            if (workspaceName == Workspaces[i].Name) {
                return Workspaces[i].Entities;
			}
		}

        return new List<string>();
    }
}

[System.Serializable]
public struct GameEntityEditorWorkspaceData {
    public string Name;
    public List<string> Entities;

    public GameEntityEditorWorkspaceData(string name) {
        this.Name = name;
        Entities = new List<string>();
    }

    public void AddEntity (string entityName) {
        // Skips names already present, so each entity appears once per workspace.
        if (Entities.IndexOf(entityName) == -1)
            Entities.Add(entityName);
	}
    public void RemoveEntity (string entityName) {
        if (Entities.IndexOf(entityName) != -1)
            Entities.Remove(entityName);
	}
}
