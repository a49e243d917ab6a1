/*
 * Builds a LoggerConfiguration from the "dalroLia" XML section. It reads two flags that decide
 * where the logger reports its own failures. It then hands each known sink child node and the
 * codes child node to LoggerConfiguration.Load. The returned object is what Logger.Instance gets
 * back from ConfigurationSettings.GetConfig.
 */
using System;
using System.Configuration;
using System.Xml;

namespace dalroLia.Configuration
{
	/// <summary>
	/// Builds the logger configuration from the "dalroLia" section of the application config.
	/// </summary>
	public class LoggerConfigSectionHandler : IConfigurationSectionHandler
	{
		public object Create(object parent, object configContext, XmlNode section)
		{
			LoggerConfiguration configuration = new LoggerConfiguration();

			XmlAttribute xmlAttribute = section.Attributes["logErrorsToConsole"];
			if (xmlAttribute == null)
			{
				// A missing attribute turns the flag on. A present one must parse as "true" or
				// "false", case-insensitive, or Boolean.Parse throws a FormatException.
				configuration.LogErrorsToConsole = true;
			}
			else
			{
				configuration.LogErrorsToConsole = Boolean.Parse(xmlAttribute.Value);
			}

			xmlAttribute = section.Attributes["logErrorsToEventLog"];
			if (xmlAttribute == null)
			{
				configuration.LogErrorsToEventLog = true;
			}
			else
			{
				configuration.LogErrorsToEventLog = Boolean.Parse(xmlAttribute.Value);
			}

			if (section != null)
			{
				// SelectSingleNode yields null for a child that is absent, so each sink's node
				// name is looked up whether or not that sink is configured.
				configuration.Load(section.SelectSingleNode(DalroLia.LogEvent.NODE_NAME));
				configuration.Load(section.SelectSingleNode(DalroLia.LogFile.NODE_NAME));
				configuration.Load(section.SelectSingleNode(DalroLia.LogFile2.NODE_NAME));
				configuration.Load(section.SelectSingleNode(DalroLia.LogConsole.NODE_NAME));
				configuration.Load(section.SelectSingleNode(DalroLia.LogWeb.NODE_NAME));
                configuration.Load(section.SelectSingleNode(DalroLia.Codes.NODE_NAME));
			}
			return configuration;
		}
	}
}
