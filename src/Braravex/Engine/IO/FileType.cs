/*
 * Describes one stored file: its identifier, optionally suffixed with a version, and whether its
 * contents are encrypted. LoadSave builds the on-disk name from FullName, reads Resources
 * templates by Id, and checks Encrypted to decide whether to run SimpleCrypto.
 */
namespace Braravex.Engine.IO {

    /// <summary>
    /// 
    /// The FileType class is used to specify which Type of File to load and save in the Persistence Layer.
    /// In the Manager Script, one can define multiple File Types (like SaveFile or Config Files).
    /// 
    /// </summary>

    public class FileType {

        #region CONSTANTS

        private const string FILE_ENDING          = ".sav";
        private const string RESOURCE_FILE_ENDING = ".txt";

        private const char NAME_SEPARATOR = '_';

        #endregion

        #region VARIABLES

        private string id;
        private bool encrypted;

        #endregion

        #region CORE

        /// <summary>
        /// A non-empty version is joined with an underscore. For example, id "player" with version
        /// "2" gives Id "player_2", FullName "player_2.sav" and FullResourcesName "player_2.txt". A
        /// null or empty version leaves the id as given.
        /// </summary>
        public FileType (string id, bool encrypted, string version = "") {

            this.id             = string.Empty;
            this.encrypted      = encrypted;

            if (!string.IsNullOrEmpty(version)) {
                this.id = string.Format("{0}{1}{2}",id,NAME_SEPARATOR,version);
            } else {
                this.id = id;
            }

        }

        #endregion

        #region PROPERTIES

        public string Id {
            get { return id; }
        }

        public bool Encrypted {
            get { return encrypted; }
        }

        public string FullName {
            get { return id + FILE_ENDING; }
        }

        /// <summary>
        /// Appears only in log messages; Resources.Load takes Id without an extension.
        /// </summary>
        public string FullResourcesName {
            get { return id + RESOURCE_FILE_ENDING; }
        }

        #endregion

        #region DEBUGGING

        public override string ToString() {
            return FullName;
        }

        #endregion
    }

}
