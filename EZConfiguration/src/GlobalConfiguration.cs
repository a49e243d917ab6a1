/*
 * Locates one configuration XML file, loads its root element into memory, and lets callers read
 * root attributes, fetch or add child sections, and write the document back. Load must run before
 * any member that reads the root, or _ThrowWhenRootIsNull raises. The search order is next to the
 * executing assembly, then under the 32-bit program files folder, then a path read from the local
 * machine registry. Each candidate is tried as given and with its extension swapped between .xml
 * and .apppc. The .apppc extension marks the file as encrypted, which decides both how it is read
 * and how Save writes it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

using EldeTro.Extenstions;
using EldeTro.Utils;

using EZCryptoZipper;

using Microsoft.Win32;

namespace EZConfiguration
{
    public class GlobalConfiguration : IGlobalConfiguration
    {
        /// <summary>
        /// Base name used by the local lookup and in the not-found exception.
        /// </summary>
        private const string FileName = "services.xml";

        /// <summary>
        /// Root element of the loaded document; null until Load succeeds.
        /// </summary>
        private XElement _root;

        /// <summary>
        /// Derived from the extension of FilePath on each call, not from the file content, so it
        /// reflects whichever variant Load found.
        /// </summary>
        public bool Encrypted { get { return _IsEncrypted(FilePath); } }

        public string Id
        {
            get
            {
                _ThrowWhenRootIsNull();
                return _root.GetAttributeValue("id");
            }
        }

        public string Version
        {
            get
            {
                _ThrowWhenRootIsNull();
                return _root.GetAttributeValue("version");
            }
        }

        public string SystemName
        {
            get
            {
                _ThrowWhenRootIsNull();
                return _root.GetAttributeValue("systemName");
            }
        }

        /// <summary>
        /// Writes a fresh document with a new GUID id and version 1.0 next to the executing
        /// assembly, overwriting any services.xml already there. Because the local lookup runs
        /// first and the plain file now exists, the following Load picks it up.
        /// </summary>
        public static IGlobalConfiguration MakeEmpty()
        {
            var doc = new XElement("prisaZa",
                new XAttribute("id", Guid.NewGuid().ToString()),
                new XAttribute("version", "1.0"));
            var fileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), FileName);
            doc.Save(fileName);
            var result = new GlobalConfiguration();

            result.Load();

            return result;
        }

        /// <summary>
        /// Appends a new empty child named after the kind. Duplicates are not checked, so calling
        /// it twice yields two siblings, and Get returns the first.
        /// </summary>
        public XElement Create(ConfigurationKind kind)
        {
            _ThrowWhenRootIsNull();
            var result = new XElement(KindToNameMapper.GetName(kind));
            _root.Add(result);
            return result;
        }

        public XElement Get(ConfigurationKind kind)
        {
            return Get(KindToNameMapper.GetName(kind));
        }

        /// <summary>
        /// Returns the first direct child with that name, or null if there is none.
        /// </summary>
        public XElement Get(string nodeName)
        {
            _ThrowWhenRootIsNull();
            return _root.Element(nodeName);
        }

        /// <summary>
        /// FilePath is assigned before parsing, so if loading throws, FilePath holds the new
        /// location while _root keeps its previous value.
        /// </summary>
        public void Load()
        {
            FilePath = _FindConfigurationLocation();
            _root = _LoadConfigurationFile(FilePath);
        }

        /// <summary>
        /// The timestamp is set before writing so it becomes part of the saved content. Encrypted
        /// files are written as the serialized XML through the encrypting helper; plain ones are
        /// saved directly.
        /// </summary>
        public void Save()
        {
            _ThrowWhenRootIsNull();
            _SetTimestamp();

            if (Encrypted)
            {
                EZCryptoZipper.EZCryptoZipper.EncryptAndSave(FilePath, _root.ToString(),
                    "<ENCRYPTION_PASSWORD>");
            }
            else
            {
                _root.Save(FilePath);
            }
        }

        public string FilePath { get; private set; }

        /// <summary>
        /// Returns the first existing location in priority order, or null when none exists. The
        /// registry step throws instead when its key or value is missing.
        /// </summary>
        private static string _FindConfigurationLocation()
        {
            string result;
            if (_IsLocalExists(out result))
            {
                return result;
            }

            if (_IsGlobalExists(out result))
            {
                return result;
            }

            if (_IsGloblaFromRegistryExists(out result))
            {
                return result;
            }

            return null;
        }

        private static string _GetPathFromRegistry()
        {
            // On 64-bit systems the 32-bit registry view under Wow6432Node is read explicitly.
            string hive = SystemConstants.Is64Bit() ? @"SOFTWARE\Wow6432Node\PrisaZa" : @"SOFTWARE\PrisaZa";
            var configHive = Registry.LocalMachine.OpenSubKey(hive, false);

            if (configHive == null)
            {
                throw new Exception("Required registry information not found: " + hive);
            }

            var value = configHive.GetValue("ConfigurationWorkingFilePath");

            if (value == null)
            {
                throw new Exception(
                    string.Format("Required registry value not found: '{0}\\ConfigurationWorkingFilePath'", configHive));
            }

            return (string)value;
        }

        /// <summary>
        /// The comparison is case-sensitive, so a file ending in ".APPPC" is treated as plain XML.
        /// </summary>
        private static bool _IsEncrypted(string path)
        {
            return Path.GetExtension(path) == ".apppc";
        }

        /// <summary>
        /// Example: if C:\app\services.xml is absent but C:\app\services.apppc exists, actualPath
        /// becomes the .apppc path and true is returned. Any extension other than .apppc is swapped
        /// to .apppc.
        /// </summary>
        private static bool _IsExists(string path, out string actualPath)
        {
            actualPath = null;

            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            if (File.Exists(path))
            {
                actualPath = path;
                return true;
            }

            string other = Path.GetExtension(path) == ".apppc"
                               ? Path.ChangeExtension(path, ".xml")
                               : Path.ChangeExtension(path, ".apppc");

            if (File.Exists(other))
            {
                actualPath = other;
                return true;
            }

            return false;
        }

        private static bool _IsGlobalExists(out string path)
        {
            path = null;
            string path2;
            string globalConfigurationPath = Path.Combine(SystemConstants.ProgramFilesX86(), @"PrisaZa\services.xml");

            if (_IsExists(globalConfigurationPath, out path2))
            {
                path = path2;
                return true;
            }

            return false;
        }

        private static bool _IsGloblaFromRegistryExists(out string path)
        {
            path = null;
            string path2;
            string globalConfigurationPath = _GetPathFromRegistry();

            if (_IsExists(globalConfigurationPath, out path2))
            {
                path = path2;
                return true;
            }

            return false;
        }

        private static bool _IsLocalExists(out string path)
        {
            path = null;
            string path2;
            string localConfigurationPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                FileName);

            if (_IsExists(localConfigurationPath, out path2))
            {
                path = path2;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Raises FileNotFoundException for null, empty or missing paths, which is what Load
        /// surfaces when no location was found.
        /// </summary>
        private static XElement _LoadConfigurationFile(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                throw new FileNotFoundException("Configuration file not found.", FileName);
            }

            if (_IsEncrypted(filePath))
            {
                return XElement.Parse(EZCryptoZipper.EZCryptoZipper.LoadAndDecrypt(filePath, ""));
            }
            else
            {
                // The stream shares read, write and delete access, so other processes can keep
                // writing or replace the file while it is read. CloseInput makes disposing the
                // reader also close the stream.
                using (
                    var reader =
                        XmlReader.Create(new FileStream(filePath, FileMode.Open, FileAccess.Read,
                            FileShare.ReadWrite | FileShare.Delete), new XmlReaderSettings { CloseInput = true }))
                {
                    return XElement.Load(reader);
                }
            }
        }

        private void _SetTimestamp()
        {
            // The en-US culture keeps the stored text independent of the machine's regional
            // settings. The value is local time, not UTC.
            string timestamp = DateTime.Now.ToString(new CultureInfo("en-US"));
            XAttribute attribute = _root.Attribute("timestamp");

            if (attribute == null)
            {
                _root.Add(new XAttribute("timestamp", timestamp));
            }
            else
            {
                attribute.Value = timestamp;
            }
        }

        /// <summary>
        /// Guard called by each public member that reads _root.
        /// </summary>
        private void _ThrowWhenRootIsNull()
        {
            if (_root == null)
            {
                throw new NullReferenceException("_root");
            }
        }
    }
}
