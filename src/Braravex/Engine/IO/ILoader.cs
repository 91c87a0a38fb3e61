namespace Braravex.Engine.IO {
    /// <summary>
    /// Reads the text of a file; null or empty means the file is absent.
    /// </summary>
    public interface ILoader {
        string Load(FileType type);
    }
}
