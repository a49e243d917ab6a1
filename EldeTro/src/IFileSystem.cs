/*
 * Directory, file and drive operations behind one interface: existence checks, listing, creation
 * and deletion, text load and save, and length, version, creation date and free-space queries.
 */
using System.IO;

namespace EldeTro
{
    public interface IFileSystem
    {
        void CreateDir(string dirPath);
        void CreateFile(string filePath, long length);
        void DeleteDir(string dirName);
        bool DirectoryExists(string dirPath);
        bool FileExists(string filePath);
        string[] GetDirectories(string dirPath);
        /// <summary>
        /// Creation date and version come back as strings, not as DateTime or Version.
        /// </summary>
        string GetFileCreationDate(string filePath);
        long GetFileLen(string filePath);
        FileInfo[] GetFiles(string dirPathName, bool recursive);
        string GetFileVersion(string filePath);
        string LoadTextFile(string fileName);
        void SaveToTextFile(string fileName, string content);
        long GetHardDriveFreeSpace(string driveName);
    }
}
