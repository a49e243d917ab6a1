/*
 * Returns a file's version string by passing the path to the GetFileVersion method of the
 * IFileSystem given to the constructor, and returns its answer unchanged.
 */
namespace EldeTro.Services.File
{
    /// <summary>
    ///     Get file version service.
    /// </summary>
    public class FileVersionService : IFileVersionService
    {
        private readonly IFileSystem _fileSystem;
        public FileVersionService(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        #region IFileVersionService Members

        public string Get(string filepath)
        {
            return _fileSystem.GetFileVersion(filepath);
        }

        #endregion
    }
}
