/*
 * ILoader that reads read-only templates from Resources/Data/ by FileType.Id. It never touches
 * persistent storage, so saved changes are not seen by it.
 */
using UnityEngine;

namespace Braravex.Engine.IO {

    /// <summary>
    /// 
    /// Default Implementation of a File Loader
    /// this one loads the file from the Data folder in Resources
    /// 
    /// </summary>

    public class DefaultLoader : ILoader {

        #region VARIABLES



        #endregion

        #region CORE

        public DefaultLoader () {}

        #endregion

        #region OPERATIONS

        public string Load (FileType type) {

            // A null type gives the same empty result as a missing asset, which IOHandler.Load
            // treats as absent.
            if (type == null) {
                Debug.LogWarning("Invalid Action: Trying to load resource without specifying Type of resource to load!");
                return string.Empty;
            }

            return LoadSave.LoadFromResources(type,GetPath());
		}

        #endregion

        #region METHODS

        private string GetPath() {
            return "Data/";
        }
        #endregion
    }

}
