using Microsoft.Win32;

namespace EldeTro
{
    /// <summary>
    ///     Class to access windows registry.
    /// </summary>
    public class Registry : IRegistry
    {
        #region IRegistry Members

        /// <summary>
        ///     Delete value by name from key.
        /// </summary>
        /// <param name="keyName">The key name.</param>
        /// <param name="valueName">The value name.</param>
        public void DeleteValue(string keyName, string valueName)
        {
            // Delete needs a writable key; if the key is missing the call does nothing.
            var key = _GetKey(keyName, true);
            if (key == null)
            {
                return;
            }

            // With false, a missing value is ignored instead of throwing.
            key.DeleteValue(valueName, false);
            // The key is closed only on success; an exception from DeleteValue leaves it open.
            key.Close();
        }

        /// <summary>
        ///     Get windows registry value.
        /// </summary>
        /// <param name="keyName">Registry key.</param>
        /// <param name="valueName">Value name.</param>
        /// <returns>Registry value.</returns>
        public string Get(string keyName, string valueName)
        {
            var key = _GetKey(keyName, false);
            if (key == null)
            {
                return null;
            }
            using (key)
            {
                // Non-string values such as DWORDs come back through ToString, so numbers arrive
                // as decimal text.
                var value = key.GetValue(valueName);
                return value == null
                           ? null
                           : value.ToString();
            }
        }

        /// <summary>
        ///     Get names of subkeys.
        /// </summary>
        /// <param name="keyName">Key name.</param>
        /// <returns>Names of subkeys.</returns>
        public string[] GetSubKeyNames(string keyName)
        {
            var key = _GetKey(keyName, false);
            if (key == null)
            {
                // A missing key returns null, not an empty array, so callers must check for null.
                return null;
            }
            using (key)
            {
                return key.GetSubKeyNames();
            }
        }

        /// <summary>
        ///     Sets registry key.
        /// </summary>
        /// <param name="keyName">The key name.</param>
        /// <param name="valueName">The value name.</param>
        /// <param name="value">The value.</param>
        public void Set(string keyName, string valueName, string value)
        {
            // Set creates the key path when it is missing, unlike the read methods.
            var key = _CreateKey(keyName);
            if (key == null)
            {
                return;
            }

            using(key)
            {
                key.SetValue(valueName, value);
            }
        }

        #endregion

        #region Private methods.

        /// <summary>
        ///     Create windows registry key.
        /// </summary>
        /// <param name="keyName">Key name.</param>
        /// <returns>Registry key.</returns>
        private static RegistryKey _CreateKey(string keyName)
        {
            // Lowercasing lets the prefix be removed in any letter case; the registry ignores
            // case, so the rest of the path is unaffected.
            keyName = keyName.ToLower();
            // Only HKEY_LOCAL_MACHINE paths are supported; the prefix is removed because
            // everything is resolved under LocalMachine.
            keyName = keyName.Replace(@"hkey_local_machine\", "");
            var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyName, RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (key == null)
            {
                // The retry uses the 32-bit view path, e.g. "software\acme" becomes
                // "software\wow6432node\acme".
                keyName = keyName.Replace(@"software\", @"software\wow6432node\");
                key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyName, RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            return key;
        }

        /// <summary>
        ///     Get windows registry key.
        /// </summary>
        /// <param name="keyName">Registry key name.</param>
        /// <param name="writable">True - access for writing, false - otherwise.</param>
        /// <returns>Registry key.</returns>
        private static RegistryKey _GetKey(string keyName, bool writable)
        {
            keyName = keyName.ToLower();
            keyName = keyName.Replace(@"hkey_local_machine\", "");
            // If the first lookup returns null, the same path is retried under the Wow6432Node
            // branch.
            var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyName, writable);
            if (key == null)
            {
                keyName = keyName.Replace(@"software\", @"software\wow6432node\");
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyName, writable);
            }
            return key;
        }

        #endregion
    }
}
