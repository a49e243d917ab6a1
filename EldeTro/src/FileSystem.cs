using System.Diagnostics;
using System.IO;

namespace EldeTro
{
    /// <summary>
    /// Thin wrapper over System.IO so callers can depend on IFileSystem instead of static file and
    /// directory calls.
    /// </summary>
    public class FileSystem : IFileSystem
    {
        #region Public methods

        /// <summary>
        ///     Create directory only if it is not present.
        /// </summary>
        /// <param name="dirPath">The directory path.</param>
        public void CreateDir(string dirPath)
        {
            // Checking first keeps repeat calls cheap; Directory.CreateDirectory alone already
            // succeeds when the directory exists.
            if (Directory.Exists(dirPath))
            {
                return;
            }
            Directory.CreateDirectory(dirPath);
        }

        /// <summary>
        ///     Create file with specified file path and length.
        /// </summary>
        /// <param name="filePath">File path</param>
        /// <param name="length">File length</param>
        public void CreateFile(string filePath, long length)
        {
            // OpenOrCreate keeps an existing file, and SetLength then truncates it or pads it with
            // zero bytes to exactly the requested length.
            using (var fileStream = new FileStream(filePath, FileMode.OpenOrCreate))
            {
                fileStream.SetLength(length);
            }
        }

        /// <summary>
        ///     Recursively delete directory and its contents.
        /// </summary>
        /// <param name="dirName">The directory path.</param>
        public void DeleteDir(string dirName)
        {
            // A missing directory is treated as already deleted instead of raising
            // DirectoryNotFoundException.
            if (!Directory.Exists(dirName))
            {
                return;
            }

            // The recursive flag removes all files and subdirectories; without it a non-empty
            // directory throws IOException.
            Directory.Delete(dirName, true);
        }

        /// <summary>
        ///     Check if directory exists.
        /// </summary>
        /// <param name="dirPath">Directory path</param>
        /// <returns>True - if directory exists, false otherwise.</returns>
        public bool DirectoryExists(string dirPath)
        {
            return Directory.Exists(dirPath);
        }

        /// <summary>
        ///     Check if file exists.
        /// </summary>
        /// <param name="filePath">File path</param>
        /// <returns>True - if file exists, false - otherwise.</returns>
        public bool FileExists(string filePath)
        {
            return File.Exists(filePath);
        }

        /// <summary>
        ///     Get list of directories.
        /// </summary>
        /// <param name="dirPath">The directory path.</param>
        /// <returns>List of subdirs</returns>
        public string[] GetDirectories(string dirPath)
        {
            return Directory.GetDirectories(dirPath);
        }

        /// <summary>
        ///     Get file creation date.
        /// </summary>
        /// <param name="filePath">File path.</param>
        /// <returns></returns>
        public string GetFileCreationDate(string filePath)
        {
            var fileInfo = new FileInfo(filePath);
            // The UTC time is formatted with the current culture, so the string differs between
            // machines and cannot be parsed reliably elsewhere.
            return fileInfo.CreationTimeUtc.ToString();
        }

        /// <summary>
        ///     Get length of file.
        /// </summary>
        /// <param name="filePath">Full file name</param>
        /// <returns>File length</returns>
        public long GetFileLen(string filePath)
        {
            // A missing file reports length 0, the same as an existing empty file.
            return File.Exists(filePath) ? new FileInfo(filePath).Length : 0;
        }

        /// <summary>
        ///     Get list of files from specified directory and all its subdirectories.
        /// </summary>
        /// <param name="dirPathName">Directory path</param>
        /// <param name="recursive">True - recursive mode (subdirectories).</param>
        /// <returns>List of files.</returns>
        public FileInfo[] GetFiles(string dirPathName, bool recursive)
        {
            // With recursive set, a subdirectory that cannot be read makes the whole call throw
            // rather than skipping that subdirectory.
            return new DirectoryInfo(dirPathName).GetFiles("*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
        }

        /// <summary>
        ///     Get version of specified file.
        /// </summary>
        /// <param name="filePath">File path</param>
        /// <returns>File version</returns>
        public string GetFileVersion(string filePath)
        {
            var fileVersionInfo = FileVersionInfo.GetVersionInfo(filePath);
            // FileVersion is null when the file carries no version resource.
            return fileVersionInfo.FileVersion;
        }

        /// <summary>
        ///     Get content of text file.
        /// </summary>
        /// <param name="fileName">File path</param>
        /// <returns>Text file content</returns>
        public string LoadTextFile(string fileName)
        {
            return File.ReadAllText(fileName);
        }

        /// <summary>
        ///     Save text to the file.
        /// </summary>
        /// <param name="fileName">Filename</param>
        /// <param name="content">Text to save</param>
        public void SaveToTextFile(string fileName, string content)
        {
            File.WriteAllText(fileName, content);
        }

        /// <summary>
        /// Gets the hard drive free space.
        /// </summary>
        /// <param name="driveName">Name of the drive.</param>
        /// <returns></returns>
        public long GetHardDriveFreeSpace(string driveName)
        {
            // DriveInfo accepts a drive letter such as "C" or a root such as "C:\".
            var driveInfo = new DriveInfo(driveName);

            // TotalFreeSpace ignores per-user disk quotas, unlike AvailableFreeSpace.
            return driveInfo.TotalFreeSpace;
        }
        #endregion
    }
}
