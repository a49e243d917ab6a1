namespace EldeTro.Services.ResourceExtractor
{
    /// <summary>
    /// Writes an embedded resource to a file; the caller of ResourceExtractorSerivce hands it in.
    /// </summary>
    public interface IResourceToFile
    {
        void ExtractToFile(string assemblyName, string resourceName, string destinationFolder, string destinationName);
    }
}
