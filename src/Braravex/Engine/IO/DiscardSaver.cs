/*
 * ISaver whose methods do nothing, so IOHandler serializes data but never writes it, including
 * defaults built by Load.
 */
using Newtonsoft.Json;

namespace Braravex.Engine.IO {
    public class DiscardSaver : ISaver {

        #region VARIABLES



        #endregion

        #region CORE

        public DiscardSaver() {
        }

        #endregion

        #region OPERATIONS
        public void Save(string data, FileType type) {
        }

        public void SaveAndAppend(string data, FileType type) {
        }

        #endregion

    }

}
