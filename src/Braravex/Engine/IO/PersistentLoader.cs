/*
 * ILoader that reads the persistent copy of a file. On the first load, LoadSave copies the
 * template from the Resources root (not Data/) into persistent storage and returns it.
 */
using UnityEngine;

namespace Braravex.Engine.IO {

    /// <summary>
    /// 
    /// This FileLoader loads the file from the Persistence Layer
    /// If the file is not there yet, the default from Resources is copied into it first
    /// 
    /// </summary>

    public class PersistentLoader : ILoader {

        #region VARIABLES



        #endregion

        #region CORE

        public PersistentLoader () { }

        #endregion

        #region OPERATIONS

        public string Load (FileType type) {

            return LoadSave.Load(type, true);
        }

        #endregion
    }

}
