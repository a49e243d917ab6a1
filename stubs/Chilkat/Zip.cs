// Stand-in for Chilkat's Zip class (commercial library, not to be had): only the members DalroLia's LogFile calls.
// UnlockComponent is the product's licence check. This stand-in accepts no unlock code, so the component stays
// locked, and while it is locked every call fails: false, an empty archive, and the reason kept for SaveLastError to
// write out.
using System.IO;
using System.Security;

namespace Chilkat
{
    public class Zip
    {
        private string _lastError = string.Empty;

        /// <summary>
        /// Nothing can be opened or added while the component is locked.
        /// </summary>
        public int FileCount
        {
            get { return 0; }
        }

        /// <summary>
        /// The licence check: no code is accepted.
        /// </summary>
        public bool UnlockComponent(string unlockCode)
        {
            return Fail("UnlockComponent", "The unlock code is not valid; the component is locked.");
        }

        public bool NewZip(string zipPath)
        {
            return Locked("NewZip");
        }

        public bool OpenZip(string zipPath)
        {
            return Locked("OpenZip");
        }

        public ZipEntry FirstEntry()
        {
            return null;
        }

        public bool DeleteEntry(ZipEntry entry)
        {
            return Locked("DeleteEntry");
        }

        public bool AppendFiles(string filePattern, bool recurse)
        {
            return Locked("AppendFiles");
        }

        public bool WriteZip()
        {
            return Locked("WriteZip");
        }

        public bool WriteZipAndClose()
        {
            return Locked("WriteZipAndClose");
        }

        public void CloseZip()
        {
        }

        /// <summary>
        /// Writes the reason of the last failure as a small XML document to the given file.
        /// </summary>
        public bool SaveLastError(string path)
        {
            try
            {
                File.WriteAllText(path, "<ChilkatLog>" + SecurityElement.Escape(_lastError) + "</ChilkatLog>");
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        private bool Locked(string method)
        {
            return Fail(method, "The component is not unlocked.");
        }

        private bool Fail(string method, string reason)
        {
            _lastError = method + ": " + reason;
            return false;
        }
    }
}
