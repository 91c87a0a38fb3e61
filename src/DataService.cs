/*
 * Gives access to a bundled SQLite database by copying it from StreamingAssets/Databases into the
 * same relative folder under persistentDataPath on first use, then opening it there. Load runs
 * LoadCo as a coroutine through SlaveMB.Self. Connection stays null until LoadCo has opened the
 * database and called onComplete. Once a persistent copy exists it is always used, so a newer
 * bundled file is not copied again.
 */
using System.Collections;
using SQLite;
using UnityEngine;
using System;
using System.IO;

/// <summary>
/// 
/// Opens an SQLite Database, copying it from the Streaming Assets into the persistent data path on first use
/// </summary>

public class DataService {

    #region CONSTANTS

    /// <summary>
    /// 
    /// This directory is relative to the Streaming Assets Folder
    /// 
    /// </summary>
    
    private const string BASE_PATH = "Databases";

    #endregion

    #region VARIABLES

    private readonly string fileIdentifier;
    private SQLiteConnection connection;

    #endregion

    #region CORE

    /// <summary>
    /// 
    /// Specify the fileIdentifier relative to the Base Path
    /// 
    /// </summary>
    
	public DataService(string databasePath){
        // For example, "game.db" becomes "Databases/game.db", which is used under both
        // StreamingAssets and persistentDataPath.
        fileIdentifier = Path.Combine(BASE_PATH, databasePath);
	}

	#endregion

    #region PROPERTIES

    public SQLiteConnection Connection {
		get { return connection; }
	}
    #endregion

    #region OPERATIONS

    /// <summary>
    /// A coroutine runs up to its first yield inside StartCoroutine, so when the persistent copy
    /// already exists, onComplete is called before Load returns.
    /// </summary>
    public virtual void Load( Action<DataService> onComplete) {
		SlaveMB.Self.StartCoroutine(LoadCo(onComplete));
    }

	IEnumerator LoadCo( Action<DataService> onComplete ) {

        Debug.Log("Loading: " + fileIdentifier);

		string targetLocation = string.Empty;
		string persistentDBPath = Path.Combine(Application.persistentDataPath, fileIdentifier);

        // Path without filename
        string persistentDBPathWithoutFileName = Path.Combine(Application.persistentDataPath, BASE_PATH);

        // The folder must exist before WriteAllBytes below, which does not create directories.
        if (!Directory.Exists(persistentDBPathWithoutFileName)) Directory.CreateDirectory(persistentDBPathWithoutFileName);

        Debug.Log("PersistentDBPath generated: " + persistentDBPath);

		if (File.Exists(persistentDBPath)) {
			targetLocation = persistentDBPath;
			LoadFromPath (targetLocation, onComplete);
			yield break;
		}

        Debug.Log("Database not in Persistent path");

        string androidPath = Path.Combine(Application.streamingAssetsPath, fileIdentifier);
                
        byte[] bytes = null;

		// When the streaming assets path is a URL, as inside an Android package, File cannot read
		// it, so WWW is polled once per frame until it is done.
		if (androidPath.Contains("://")) {
			using (WWW www = new WWW(androidPath)) {
				while(!www.isDone){
					yield return null;
				}
				if (!string.IsNullOrEmpty(www.error)) throw new IOException(www.error);
				bytes = www.bytes;
			}
		}

        else bytes = File.ReadAllBytes(androidPath);

        File.WriteAllBytes(persistentDBPath, bytes);

		LoadFromPath (persistentDBPath, onComplete);
		yield break;

	}

	private void LoadFromPath(string path, Action<DataService> onComplete) {

        Debug.Log("Database loading from: " + path);
		connection = new SQLiteConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, false);
		onComplete(this);
	}

	#endregion

}
