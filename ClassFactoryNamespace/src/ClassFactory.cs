/*
 * Reads a class name from an XML node's "Class" or "class" attribute and builds an instance of a
 * matching type, passing the node to its constructor. DLLs in the entry assembly's folder are
 * searched first, then the entry assembly itself. A type matches when it carries a
 * ClassNameAttribute equal to the name, or when its simple name equals it and it has no such
 * attribute. Load and construction failures go into a shared buffer that Errors exposes.
 * AppConfiguration separately holds a process-wide encoding chosen from a code-page string.
 */
using System;
using System.Text;
using System.Xml;
using System.Reflection;
using System.IO;

namespace ClassFactoryNamespace
{
	public static class AppConfiguration
	{
		static public Encoding Encoding { get; private set; }

		/// <summary>
		/// Falls back to ASCII when the string is empty, not an integer, or not an installed code
		/// page; "65001" gives UTF-8 when that code page is listed.
		/// </summary>
		static public void SetEncoding(string encodingCodeString)
		{
			int encodingCode;
			if (String.IsNullOrEmpty(encodingCodeString) ||
			    !Int32.TryParse(encodingCodeString, out encodingCode) ||
			    !EncodingsContains(encodingCode))
			{
				Encoding = Encoding.ASCII;
			}
			else
			{
				Encoding = Encoding.GetEncoding(encodingCode);
			}
		}

		/// <summary>
		/// Linear scan over the installed encodings, comparing code pages.
		/// </summary>
		static bool EncodingsContains(int encodingCode)
		{
			foreach (EncodingInfo ei in Encoding.GetEncodings())
			{
				if (ei.CodePage == encodingCode)
				{
					return true;
				}
			}
			return false;
		}
	}

    public abstract class ClassFactory
    {
        private static object lockObject = new object();

        protected static string className;
        protected static XmlNode node;

        /// <summary>
        /// Goes through all .dls in the folder of the entry assembly and search a type that is correctly attributed.
        /// Errors can be get over the errors string.
        /// </summary>
        /// <param name="xmlnode"></param>
        /// <returns></returns>
        public static object CreateObject(XmlNode xmlnode)
        {
            // The lock serialises calls because className, node and errors are static fields that
            // CheckTypesInAssembly and WriteError read.
            lock (lockObject)
            {
                // Reset on each call so Errors reports only this call.
                errors = new StringBuilder();
                node = xmlnode;

                if (node.Attributes == null)
                {
                    throw new Exception("Xml node without attributes - object could not be created!");
                }

                if (node.Attributes["Class"] == null &&
                    node.Attributes["class"] == null)
                {
                    throw new Exception("'Class' attribute missing!!!");
                }

                // When both spellings are present, "Class" wins.
                if (xmlnode.Attributes["Class"] != null)
                {
                    className = node.Attributes["Class"].Value;
                }
                else
                {
                    className = node.Attributes["class"].Value;
                }

                object returnObj = null;

                string[] dllFiles = Directory.GetFiles(
                    Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "*.dll");

                foreach (string file in dllFiles)
                {
                    //load dll and check all valid types of this dll
                    try
                    {
                        // Loads by assembly name, not by path, so normal probing resolves it; the
                        // first non-null match in file order is returned.
                        returnObj = CheckTypesInAssembly(Assembly.Load(Path.GetFileNameWithoutExtension(file)));
                        if (returnObj != null)
                        {
                            return returnObj;
                        }
                    }
                    catch (Exception exp)
                    {
                        // A failing DLL is recorded and the scan moves on to the next file.
                        WriteError("Error while loading assembly " + file + ".\n" + exp.Message);
                    }
                }

                //check types in entry assembly as well
                try
                {
                    // The entry assembly is checked last, and its result, possibly null, is
                    // returned directly.
                    return CheckTypesInAssembly(Assembly.GetEntryAssembly());
                }
                catch (Exception exp)
                {
                    WriteError("Error while loading assembly " + Assembly.GetEntryAssembly() + ".\n" + exp.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the errors happened in the process of the last call of CreateObject
        /// </summary>
        public static string Errors
        {
            get
            {
                return errors.ToString();
            }
        }

        protected static object CheckTypesInAssembly(Assembly assembly)
        {
            foreach (Type t in assembly.GetTypes())
            {
                bool hasAttribute = false;
                // Attributes are compared by type name, so any attribute class named
                // ClassNameAttribute counts, and its ToString supplies the text compared.
                foreach (object o in t.GetCustomAttributes(true))
                {
                    if (o.GetType().Name == typeof(ClassNameAttribute).Name)
                    {
                        hasAttribute = true;

                        if (o.ToString() == className)
                        {
                            try
                            {
                                // Needs a public constructor taking the XmlNode; on failure the
                                // inner exception's message is logged and the search goes on.
                                return Activator.CreateInstance(t, new object[] { node });
                            }
                            catch (Exception exp)
                            {
                                WriteError((exp.InnerException ?? exp).Message);
                            }
                            // Moves on to the next attribute; hasAttribute is already set, so the
                            // name fallback below is skipped for this type.
                            continue;
                        }
                    }
                }
                // A type whose attribute names something else never matches by its own name.
                if (t.Name == className && !hasAttribute)
                {
                    try
                    {
                        return Activator.CreateInstance(t, new object[] { node });
                    }
                    catch (Exception exp)
                    {
                        WriteError((exp.InnerException ?? exp).Message);
                    }
                    continue;
                }
            }
            return null;
        }

        protected static void WriteError(string error)
        {
            errors.Append("Error :\n" + error + "\n\n");
        }

        /// <summary>
        /// Initialised here so Errors returns an empty string before the first call.
        /// </summary>
        protected static StringBuilder errors = new StringBuilder();
    }
}
