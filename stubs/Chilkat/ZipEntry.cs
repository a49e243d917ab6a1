// Stand-in for Chilkat's ZipEntry class (commercial library, not to be had): one file held in a Zip. The locked Zip
// stand-in never holds one.
namespace Chilkat
{
    public class ZipEntry
    {
    }
}
