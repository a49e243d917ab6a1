// Stand-in for Chilkat's ZipEntry class (commercial library, not to be had): one file held in a Zip.
namespace Chilkat
{
    public class ZipEntry
    {
        internal ZipEntry(string fileName, byte[] data)
        {
            FileName = fileName;
            Data = data;
        }

        internal string FileName { get; private set; }

        internal byte[] Data { get; private set; }
    }
}
