// Stand-in for Chilkat's Zip class (commercial library, not to be had): only the members DalroLia's LogFile calls.
// UnlockComponent is the product's licence check. This stand-in accepts no unlock code, and while the component is
// locked every call fails: false, an empty archive, and the reason kept for SaveLastError to write out.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security;

namespace Chilkat
{
    public class Zip
    {
        private bool _unlocked;
        private string _fileName;
        private readonly List<ZipEntry> _entries = new List<ZipEntry>();
        private string _lastError = string.Empty;

        public int FileCount
        {
            get { return _entries.Count; }
        }

        /// <summary>
        /// The licence check: no code is accepted, so the component stays locked.
        /// </summary>
        public bool UnlockComponent(string unlockCode)
        {
            return Fail("UnlockComponent", "The unlock code is not valid; the component is locked.");
        }

        public bool NewZip(string zipPath)
        {
            if (!Unlocked("NewZip"))
            {
                return false;
            }
            _entries.Clear();
            _fileName = zipPath;
            return true;
        }

        public bool OpenZip(string zipPath)
        {
            if (!Unlocked("OpenZip"))
            {
                return false;
            }
            _entries.Clear();
            _fileName = zipPath;
            try
            {
                using (ZipArchive archive = new ZipArchive(File.OpenRead(zipPath), ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry e in archive.Entries)
                    {
                        using (Stream s = e.Open())
                        {
                            MemoryStream m = new MemoryStream();
                            s.CopyTo(m);
                            _entries.Add(new ZipEntry(e.FullName, m.ToArray()));
                        }
                    }
                }
                return true;
            }
            catch (IOException ex)
            {
                return Fail("OpenZip", ex.Message);
            }
        }

        public ZipEntry FirstEntry()
        {
            return _entries.Count > 0 ? _entries[0] : null;
        }

        public bool DeleteEntry(ZipEntry entry)
        {
            if (!Unlocked("DeleteEntry"))
            {
                return false;
            }
            return _entries.Remove(entry);
        }

        /// <summary>
        /// Adds the files that match the pattern (a path whose file name may hold wildcards).
        /// </summary>
        public bool AppendFiles(string filePattern, bool recurse)
        {
            if (!Unlocked("AppendFiles"))
            {
                return false;
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(filePattern));
            string[] files = Directory.GetFiles(dir, Path.GetFileName(filePattern),
                recurse ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
            if (files.Length == 0)
            {
                return Fail("AppendFiles", "No files match " + filePattern);
            }
            foreach (string file in files)
            {
                _entries.Add(new ZipEntry(file.Substring(dir.Length).TrimStart(Path.DirectorySeparatorChar), File.ReadAllBytes(file)));
            }
            return true;
        }

        public bool WriteZip()
        {
            if (!Unlocked("WriteZip"))
            {
                return false;
            }
            try
            {
                using (ZipArchive archive = new ZipArchive(File.Create(_fileName), ZipArchiveMode.Create))
                {
                    foreach (ZipEntry entry in _entries)
                    {
                        using (Stream s = archive.CreateEntry(entry.FileName).Open())
                        {
                            s.Write(entry.Data, 0, entry.Data.Length);
                        }
                    }
                }
                return true;
            }
            catch (IOException ex)
            {
                return Fail("WriteZip", ex.Message);
            }
        }

        public bool WriteZipAndClose()
        {
            bool written = WriteZip();
            CloseZip();
            return written;
        }

        public void CloseZip()
        {
            _entries.Clear();
            _fileName = null;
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

        private bool Unlocked(string method)
        {
            return _unlocked || Fail(method, "The component is not unlocked.");
        }

        private bool Fail(string method, string reason)
        {
            _lastError = method + ": " + reason;
            return false;
        }
    }
}
