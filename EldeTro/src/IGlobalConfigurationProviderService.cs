using System.Xml;

using EZConfiguration;

namespace EldeTro
{
    /// <summary>
    /// Gives one section of the global configuration as an XmlNode.
    /// </summary>
    public interface IGlobalConfigurationProviderService
    {
        XmlNode Load(ConfigurationKind kind);
        XmlNode Load(string nodeName);
    }
}
