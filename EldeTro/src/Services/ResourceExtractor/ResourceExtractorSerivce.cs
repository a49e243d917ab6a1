/*
 * Copies a named resource from an assembly into a file through IResourceToFile, using IFileSystem
 * to create a missing destination folder and to check for an existing file first. An existing file
 * is left alone unless Overwrite is set, and any failure in the copy itself is rethrown wrapped in
 * ResourceExtractionException.
 */
using System;
using System.IO;

namespace EldeTro.Services.ResourceExtractor
{
    public class ResourceExtractorSerivce : IResourceExtractorService
    {
        private readonly IResourceToFile _resourceToFile;
        private readonly IFileSystem _fileSystem;

        public ResourceExtractorSerivce(IResourceToFile resourceToFile, IFileSystem system)
        {
            _resourceToFile = resourceToFile;
            _fileSystem = system;
        }

        /// <summary>
        /// Defaults to false, so existing files are skipped until a caller turns it on.
        /// </summary>
        public bool Overwrite { get; set; }

        public void Extract(string assemblyName, string name, string destinationFolder, string destinationName)
        {
            if (!_fileSystem.DirectoryExists(destinationFolder))
            {
                Logging.LogWarning(this, "Creating directory: '{0}'.", destinationFolder);
                _fileSystem.CreateDir(destinationFolder);
            }

            var destinationFile = Path.Combine(destinationFolder, destinationName);
            if (_fileSystem.FileExists(destinationFile))
            {
                if (Overwrite)
                {
                    Logging.Log(this, "File exists: '{0}' but overwrite is on.", destinationFile);
                }
                else
                {
                    Logging.Log(this, "Extraction is skipped. File exists: '{0}'.", destinationFile);
                    return;
                }
            }

            Logging.Log(this, "Extracting resource '{0}' => '{1}' => '{2}'.", assemblyName, name, destinationFile);

            // Only the copy is wrapped; exceptions from the directory and file checks above reach
            // the caller unwrapped.
            try
            {
                _resourceToFile.ExtractToFile(assemblyName, name, destinationFolder, destinationName);
            }
            catch (Exception ex)
            {
                throw new ResourceExtractionException(ex);
            }
        }
    }
}
