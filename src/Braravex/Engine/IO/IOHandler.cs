/*
 * Turns objects into JSON with Json.NET and back, and leaves reading and writing the text to the
 * injected ILoader and ISaver. When the loader returns nothing, Load builds a fresh default object
 * and writes it through the saver.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace Braravex.Engine.IO {

    /// <summary>
    /// 
    /// The Backend for loading and saving information
    /// This uses a combination of a component which loads/saves and converts the information (JSON Converter)
    /// and a component which is responsible for manipulating the files on the system
    /// 
    /// </summary>
    
    public class IOHandler {

        #region VARIABLES

        ILoader loader;
        ISaver saver;

        #endregion

        #region CORE

        public IOHandler(ILoader loader, ISaver saver) {
            this.loader = loader;
            this.saver = saver;
        }

        #endregion

        #region OPERATIONS

        public T Load<T>(FileType fileType) where T : new() {

            string loaded = loader.Load(fileType);

            // Null or empty text counts as absent, whether it comes from a missing file, a missing
            // template or an empty file. With a DiscardSaver the default is never stored, so every
            // such load builds it again.
            if (string.IsNullOrEmpty(loaded)) {
                T newEmpty = new T();

                string serializedNew = JsonConvert.SerializeObject(newEmpty);
                saver.Save(serializedNew,fileType);

                Debug.LogWarning("File not present: " + fileType.ToString() + " and template could not be loaded from Resources. A new default SaveFile has been generated.");
                return newEmpty;
            }

            return JsonConvert.DeserializeObject<T>(loaded);
        }

        /// <summary>
        /// The target file comes from the object itself through GetFileType.
        /// </summary>
        public void Save<T>(T obj) where T : ISerializedFile {
            string serialized = JsonConvert.SerializeObject(obj);
            saver.Save(serialized,obj.GetFileType());
        }

        public void Save<T>(T obj, FileType fileType) {
            string serialized = JsonConvert.SerializeObject(obj);
            saver.Save(serialized,fileType);
        }

        /// <summary>
        /// Deletes the whole persistent Data folder through LoadSave and bypasses the saver, so it
        /// also deletes when a DiscardSaver is in use. It throws DirectoryNotFoundException if
        /// nothing was ever saved.
        /// </summary>
        public void ResetAll() {
            LoadSave.DeleteAll();
        }

        #endregion

    }
}
