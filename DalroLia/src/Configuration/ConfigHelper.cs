using System;
using System.Xml;
using System.Configuration;

namespace dalroLia.Configuration
{
	internal class ConfigHelper
	{
		/// <summary>
		/// Fetches a enum value based upon an attribute.  The attribute value must be
		/// a valid enumerator in the enum type specified.  If the attribute is missing
		/// or the value is not a valid enumerator, a configuration exception is thrown.
		/// </summary>
		public static XmlNode GetEnumValue(XmlNode node, string attribute, Type enumType, ref int val)
		{
			// RemoveNamedItem takes the attribute off the node, so each attribute can be read only
			// once; a second read of the same name throws.
			XmlNode attr = node.Attributes.RemoveNamedItem(attribute);

			if (attr == null)
				throw new ConfigurationException("Attribute required: " + attribute);

			// Enum.IsDefined with a string is case-sensitive and accepts names only, not numeric
			// text.
			if (Enum.IsDefined(enumType, attr.Value))
				val = (int)Enum.Parse(enumType, attr.Value);
			else
				throw new ConfigurationException("Invalid enum: '" + attr.Value + "'", attr);
			
			return attr;
		}

		/// <summary>
		/// Fetches a pipe delimited list into the given Array.
		/// </summary>
		public static XmlNode GetStringList(XmlNode node, string attribute, out Array val)
		{
			string tmp = string.Empty;

			XmlNode attr = GetStringValue(node, attribute, ref tmp);
			
			if (string.IsNullOrEmpty(tmp))
			{
				// An empty value gives a zero-length array, never null, so callers can use Length
				// directly.
				val = Array.CreateInstance(typeof(string), 0);
			}
			else
			{
				// Empty segments such as in "a||b" are kept as empty strings.
				string[] tokens = tmp.Split('|');
				val = Array.CreateInstance(typeof(string), tokens.Length);
				for (int i = 0; i < tokens.Length; i++)
				{
					val.SetValue(tokens[i],i);
				}
			}

			return attr;
		}

		/// <summary>
		/// Fetches a pipe delimited list of enums.
		/// </summary>
		public static XmlNode GetEnumList(XmlNode node, string attribute, Type enumType, out Array val)
		{
			string tmp = string.Empty;

			XmlNode attr = GetStringValue(node, attribute, ref tmp);

			if (string.IsNullOrEmpty(tmp))
			{
				val = Array.CreateInstance(enumType, 0);
			}
			else
			{
				if (tmp == "*")
				{
					// Enum.GetValues returns every defined value of the type.
					val = Enum.GetValues(enumType);
				}
				else
				{
					string[] tokens = tmp.Split('|');
					val = Array.CreateInstance(enumType, tokens.Length);
					for (int i = 0; i < tokens.Length; i++)
					{
						// Any undefined token fails the whole list; no partial list is returned.
						if (Enum.IsDefined(enumType, tokens[i]))
							val.SetValue(Enum.Parse(enumType, tokens[i]), i);
						else
							throw new ConfigurationException("Invalid enum list: '" + tokens[i] + "'", attr);
					}
				}
			}

			return attr;
		}

		/// <summary>
		/// Gets a string value from a given attribute.
		/// </summary>
		public static XmlNode GetStringValue(XmlNode node, string attribute, ref string val)
		{
			// A missing attribute always throws; callers that treat it as optional must catch the
			// exception.
			XmlNode attr = node.Attributes.RemoveNamedItem(attribute);

			if (attr == null)
				throw new ConfigurationException("Attribute required: " + attribute);
			val = attr.Value;

			return attr;
		}
	}
}
