namespace Braravex.Engine.IO {
    /// <summary>
    /// Writes the text of a file: Save replaces it, SaveAndAppend adds to its end.
    /// </summary>
    public interface ISaver {
        void Save(string data, FileType type);
        void SaveAndAppend(string data, FileType type);
    }
}
