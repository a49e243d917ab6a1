/*
 * Extract takes assembly and resource names plus a destination folder and file name; Overwrite is
 * a settable flag.
 */
namespace EldeTro.Services.ResourceExtractor
{
    public interface IResourceExtractorService
    {
        bool Overwrite { get; set; }
        void Extract(string assemblyName, string name, string destinationFolder, string destinationName);
    }
}
