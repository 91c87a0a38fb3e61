/*
 * Static file layer for persistent storage, with every file in a Data folder under
 * Application.persistentDataPath named by FileType.FullName. Text passes through SimpleCrypto on
 * write and read when the type is Encrypted, so callers see plain text. The byte methods move raw
 * bytes. Load can seed a missing file from a Resources template.
 */
using UnityEngine;

namespace Braravex.Engine.IO {
    using IO = System.IO;
    /// <summary>
    /// 
    /// The Loadsave Script handles the Persistence Layer for the Game
    /// It provides methods for saving and loading files from the file systems
    /// It will encrypt the files to protect them from being manipulated
    /// 
    /// RULES:
    /// 
    /// --SAVING SURVIVES RESTART--
    /// All Production code has to save to the persistent data locations!  All of these locations will survive RESTART
    /// 
    /// --SAVING DOES NOT SURVIVES UNINSTALL--
    /// Will delete all persisten data including saved games if app is uninstalled
    /// 
    /// </summary>
    
   public static class LoadSave {

        #region CONSTANTS

        // The FileEnding to use
        private const string FILE_EXTENSION = ".fzm";

        // The folder in which the Data Files are stored
        private const string FOLDER = "Data/";

        // Path separator on mobile
        private const char DELIMITER = '/';

        #endregion

        #region VARIABLES

        /// <summary>
        /// Ends with the delimiter, so names are appended directly: for example persistentDataPath
        /// + "/Data/" + "player_2.sav".
        /// </summary>
        private static readonly string BASE_PATH = Application.persistentDataPath + DELIMITER + FOLDER;

        #endregion

        #region OPERATIONS

        public static string Load(FileType type, bool copyDefaultOnFirstLoad = false) {

            string path = BASE_PATH+type.FullName;

            if (IO.File.Exists(path)) {

                string loadedString = IO.File.ReadAllText(path);

                // Empty content skips decryption and comes back empty, which IOHandler treats as a
                // missing file.
                if (type.Encrypted && !string.IsNullOrEmpty(loadedString)) loadedString = SimpleCrypto.Decrypt(loadedString);

                return loadedString;

            } else {

                Debug.Log("Warning: File " + type.Id + " doesn't exist!");

                // The template is read from the Resources root, not Data/. It is saved even when
                // empty, so a missing template leaves an empty file that later loads also return
                // as empty.
                if (copyDefaultOnFirstLoad) {

                    string stringContent = LoadFromResources(type);
                    Save(stringContent, type);
                    return stringContent;

                }
                else return string.Empty;

            }

        }

        /// <summary>
        /// Returns raw bytes without decryption, and null rather than an empty array when the file
        /// is missing.
        /// </summary>
        public static byte[] LoadBytes(FileType type) {

            string path = BASE_PATH + type.FullName;

            if (IO.File.Exists(path)) return IO.File.ReadAllBytes(path);

            return null;
        }

        public static string LoadFromResources(FileType type, string subPath = "") {

            string path             = subPath + type.Id;

            // Resources.Load wants a path relative to a Resources folder and without an extension,
            // which is why Id is used here and FullResourcesName only appears in the log.
            TextAsset asset = Resources.Load<TextAsset>(path);

            if (asset == null){
				Debug.Log("Warning: File " + type.FullResourcesName + " doesn't exist! Returning nothing.\nFull Path: Resources/"+path);
				return string.Empty;
			}

			return asset.text;

        }

        public static void Save(string content, FileType type, bool append = false) {
            string path = GetPathFromType(type);

            // Only a missing file triggers the folder check; the write calls below do not create
            // directories.
            if (IO.File.Exists(path))
            {
            }
            else {
                if (!IO.Directory.Exists(BASE_PATH)) IO.Directory.CreateDirectory(BASE_PATH);

                Debug.Log("File " + type.FullName + " does't exist yet, creating a new one.");

            }

            // When appending, only the new content is encrypted and then added after what the file
            // already holds.
            if (type.Encrypted) content = SimpleCrypto.Crypt(content);

            if (append) IO.File.AppendAllText(path, content);
            else IO.File.WriteAllText(path, content);

        }

        public static void SaveBytes(byte[] content, FileType type) {

            string path = GetPathFromType(type);

            if (!IO.File.Exists(path)) {

                if (!IO.Directory.Exists(BASE_PATH)) IO.Directory.CreateDirectory(BASE_PATH);

                Debug.Log("File " + type.FullName + " does't exist yet, creating a new one.");
            }
            
            // Bytes are written as given, with no encryption whatever Encrypted says, and replace
            // any existing file.
            IO.File.WriteAllBytes(path, content);
        }

        public static void Overwrite(FileType type, string sourcePath) {

            string path = GetPathFromType(type);

            if (!IO.File.Exists(sourcePath)) {
                Debug.LogError("Source File doesn't exist; can't overwrite!");
                return;
            }

            // The source is checked first, so the current file survives a missing source. Deleting
            // is needed because File.Copy without an overwrite flag throws if the target exists.
            Delete(type);

            IO.File.Copy(sourcePath,path);
        }

        public static void Delete(FileType type) {

            string path = GetPathFromType(type);

            if (!IO.File.Exists(path)) {
                Debug.LogError("Can't delete File at: " + path + ": File does not exist");
                return;
            }

            IO.File.Delete(path);

        }

        /// <summary>
        /// Removes the files of every type in the Data folder. The next Save recreates the folder.
        /// </summary>
        public static void DeleteAll() {

            string path = BASE_PATH;

            if (!IO.Directory.Exists(path)) throw new IO.DirectoryNotFoundException(path);

            IO.Directory.Delete(path,true);

        }

        #endregion

        #region METHODS

        /// <summary>
        /// directoryPath is concatenated as is, so it must end with a separator.
        /// </summary>
        private static string GetPathFromType(FileType type, string directoryPath = "") {
            if (string.IsNullOrEmpty(directoryPath)) {
                return BASE_PATH + type.FullName;
            }
            return directoryPath + type.FullName;
        }
        #endregion
    }

}
