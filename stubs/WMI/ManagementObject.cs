// Stand-in for WMI (System.Management), whose ManagementObject.Get() Mono doesn't implement: only the
// win32_logicaldisk query of the disk watcher. For any drive letter it answers FreeSpace (bytes, as UInt64)
// with the real free space of this machine's root file system.
using System;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementObject
    {
        private readonly string path;
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public ManagementObject(string path)
        {
            this.path = path;
        }

        public object this[string propertyName]
        {
            get { return properties[propertyName]; }
        }

        /// <summary>
        /// Reads the object's properties; only win32_logicaldisk objects are known.
        /// </summary>
        public void Get()
        {
            if (!path.StartsWith("win32_logicaldisk.", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Not a win32_logicaldisk object: " + path);
            properties["FreeSpace"] = (ulong)new DriveInfo("/").AvailableFreeSpace;
        }
    }
}
