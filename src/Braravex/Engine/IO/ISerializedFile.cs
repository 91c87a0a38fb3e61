namespace Braravex.Engine.IO {
    /// <summary>
    /// An object that knows the file it is stored in (IOHandler.Save).
    /// </summary>
    public interface ISerializedFile {
        FileType GetFileType();
    }
}
