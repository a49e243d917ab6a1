/*
 * Serves sections of the global configuration as XML. Each Load creates and loads a fresh
 * GlobalConfiguration, selects a section by kind or by node name, and converts it with the
 * AsXmlNode extension. Every call therefore reads the configuration as it stands at that moment.
 */
using System.Xml;

using EZConfiguration;
using EldeTro.Extenstions;

namespace EldeTro
{
    public class GlobalConfigurationProviderService : IGlobalConfigurationProviderService
    {
        /// <returns>XML representation of GlobalConfiguration</returns>        
        public XmlNode Load(ConfigurationKind kind)
        {
            var globalConfiguration = new GlobalConfiguration();
            globalConfiguration.Load();
            return globalConfiguration.Get(kind).AsXmlNode();
        }

        /// <returns>XML representation of GlobalConfiguration</returns>
        public XmlNode Load(string nodeName)
        {
            var globalConfiguration = new GlobalConfiguration();
            globalConfiguration.Load();            
            return globalConfiguration.Get(nodeName).AsXmlNode();
        }


    }
}
