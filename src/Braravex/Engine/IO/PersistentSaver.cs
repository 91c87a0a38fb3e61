/*
 * ISaver that hands text to LoadSave.Save, which stores it in the persistent Data folder and
 * encrypts it when the FileType says so. Save replaces the file and SaveAndAppend adds to its end.
 */
using Newtonsoft.Json;

namespace Braravex.Engine.IO {
    /// <summary>
    /// 
    /// Simple Implementation to store the data in the Persistence Store(s)
    /// Does NOT define which one exactly.
    /// 
    /// </summary>
    
    public class PersistentSaver : ISaver {

        #region VARIABLES

        #endregion

        #region CORE

        public PersistentSaver() {
        }

        #endregion

        #region OPERATIONS
        public void Save(string data, FileType type) {

            LoadSave.Save(data, type);

        }

        public void SaveAndAppend(string data, FileType type) {

            LoadSave.Save(data,type,true);
        }

        #endregion

    }

}
