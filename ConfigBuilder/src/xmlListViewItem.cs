using System;
using System.Xml;
using System.Windows.Forms;
using System.Globalization;
namespace ConfigBuilder
{
	public class xmlListViewItem : ListViewItem
	{
		public XmlNode baseXmlElement;
		public xmlListViewItem(XmlNode baseXmlElement, string text) : base(text)
		{
			this.baseXmlElement = baseXmlElement;
			// The box is ticked only when "enabled" (or "Enabled") parses as true. A missing or
			// unreadable value leaves it unticked, and a null node throws.
			this.Checked = _GetSafeBoolAtrributeValue(this.baseXmlElement, "enabled");
		}

		///<summary>
		/// Get the value of the attribue
		///</summary>
		private string _GetAtrributeValue(XmlNode node, string attributeName)
		{
			if (node == null)
			{
				throw new ArgumentNullException("_GetAtrributeValue.node");
			}

			XmlAttribute att = _GetAttribute(node, attributeName);
			if (att == null)
			{
				return null;
			}
			
			return att.Value; 
		}

		/// <summary>
		/// This method tries to get the XmlAttribute by checking both the original given string and also by the 
		/// generated string title value if the original fails.  This is to allow the use of attributes that are 
		/// defined by the server developers after the C# compiler. 
		/// </summary>
		/// <param name="node">Current node the attribute exists on</param>
		/// <param name="attributeName">The attribute we are trying to find</param>
		/// <returns>XmlAttribute </returns>
		private XmlAttribute _GetAttribute(XmlNode node, string attributeName)
		{
			if (node == null)
			{
				throw new ArgumentNullException("_GetAttribute.node");
			}

			// The exact name is checked first, so it wins when both spellings are present.
			if (node.Attributes[attributeName] != null)
			{
				return node.Attributes[attributeName]; 
			}

			// Check the capitalized Title version of the string to see if that was used over the lowercase
			// version.  This is to allow servers developers to create new attributes after we have already
			// compiled the ConfigBuilder.  
			TextInfo textInfo = CultureInfo.CurrentCulture.TextInfo; 
			// Title-casing uses the current culture, so "enabled" becomes "Enabled". This fallback
			// runs only when the exact name is absent.
			string titleVersion = textInfo.ToTitleCase(attributeName);
			if (node.Attributes[titleVersion] != null)
			{
				return node.Attributes[titleVersion];
			}

			return null;
		}

		/// <summary>
		/// Gets the attribute value and tries to convert it to bool.  A missing attribute or a value
		/// that cannot be converted gives false.
		/// </summary>
		private bool _GetSafeBoolAtrributeValue(XmlNode node , string attributeName)
		{
			bool bValue;
			string value = _GetAtrributeValue(node, attributeName);
			
			// String will be null if the attribute didn't exist. 
			bool.TryParse(value, out bValue);

			// TryParse sets bValue to false on null or bad text. It accepts "True" or "false" in
			// any case, but not "1".
			return bValue;
		}


		///<summary>
		/// Set the value of the attribue
		///</summary>
		private void _SetAtrributeValue(XmlNode node, string attributeName, string attributeValue)
		{
			if (node == null)
			{
				throw new ArgumentNullException("_SetAtrributeValue.node");
			}

			XmlAttribute att = _GetAttribute(node, attributeName);
			if (att == null)
			{
				// create the attribute before assigning it
				XmlElement xmlElement = (node as XmlElement);
				// A new attribute always takes the exact given name, never the title-case form.
				xmlElement.SetAttribute(attributeName, attributeValue);
			}
			else
			{
				// An existing attribute keeps whichever spelling matched, and only its value
				// changes.
				att.Value = attributeValue; 
			}
		}
	}

}
