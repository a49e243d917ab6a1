/*
 * Declares access to a single XML configuration document: sections are created or read by kind or
 * element name, and Load and Save handle persistence.
 */
namespace EZConfiguration
{
    using System;
    using System.Xml.Linq;

    public interface IGlobalConfiguration
    {
        XElement Create(ConfigurationKind kind);
        XElement Get(ConfigurationKind kind);
        XElement Get(string nodeName);
        void Load();
        void Save();

        bool Encrypted { get; }

        string FilePath { get; }

        string Id { get; }

        string Version { get; }
    }
}
