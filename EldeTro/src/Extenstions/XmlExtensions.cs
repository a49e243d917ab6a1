/*
 * Extension methods that read child-element text and attribute values from LINQ to XML elements
 * and convert elements between XElement and XmlDocument nodes. The strict readers throw
 * XmlException naming what is missing, except that a null parent in an attribute reader is logged
 * as an error and yields null. Each Try method wraps one strict reader, or root.Value, logs any
 * exception at debug level and returns the caller's default.
 */
using System;
using System.Xml;
using System.Xml.Linq;

namespace EldeTro.Extenstions
{
    public static class XmlExtensions
    {
        /// <summary>
        /// Looks only at direct children and takes the first one named subName; its Value joins the
        /// text of all its descendants, so
        /// &lt;a&gt;&lt;b&gt;1&lt;/b&gt;&lt;c&gt;2&lt;/c&gt;&lt;/a&gt; gives "12".
        /// </summary>
        public static string GetValue(this XElement root, string subName)
        {
            var element = root.Element(subName);
            if (element == null)
                throw new XmlException(string.Format("Element not found: {0} in {1}.", subName, root.Name));

            return element.Value;
        }

        public static string GetAttributeValue(this XElement root, string subName, string attrName)
        {
            // A null parent is logged and null is returned rather than thrown, and the Try wrapper
            // below then passes that null through instead of its default.
            if (root == null)
            {
                Logging.LogError("XmlExtensions", string.Format("Cannot obtain value from element\\attribute: {0}\\{1}. Null parent element.", subName, attrName));
                return null;
            }

            var element = root.Element(subName);
            if (element == null)
                throw new XmlException(string.Format("Element not found: {0} in {1}.", subName, root.Name));

            return element.GetAttributeValue(attrName);
        }

        public static string GetAttributeValue(this XElement root, string name)
        {
            if (root == null)
            {
                Logging.LogError("XmlExtensions", string.Format("Cannot obtain value from attribute: {0}. Null parent element.", name));
                return null;
            }

            var attribute = root.Attribute(name);
            if (attribute == null)
                throw new XmlException(string.Format("Attribute not found: {0} in {1}.", name, root.Name));

            return attribute.Value;
        }

        public static XElement AsXElement(this XmlNode node)
        {
            XDocument xDoc = new XDocument();
            using (XmlWriter xmlWriter = xDoc.CreateWriter())
                node.WriteTo(xmlWriter);
            return xDoc.Root;
        }

        /// <summary>
        /// Loads the element into a fresh XmlDocument and returns that document's first child, so
        /// the node belongs to the new document.
        /// </summary>
        public static XmlNode AsXmlNode(this XElement element)
        {
            using (XmlReader r = element.CreateReader())
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(r);
                return doc.ChildNodes[0];
            }
        }

        /// <summary>
        /// ImportNode makes a deep copy owned by doc but does not insert it, so the result has no
        /// parent until the caller appends it.
        /// </summary>
        public static XmlNode AsXmlNode(this XElement element, XmlDocument doc)
        {
            using (var r = element.CreateReader())
            {
                var newDoc = new XmlDocument();
                newDoc.Load(r);
                return doc.ImportNode(newDoc.ChildNodes[0], true);
            }
        }

        /// <summary>
        /// A null root throws NullReferenceException on Value, which is caught and yields
        /// defaultValue.
        /// </summary>
        public static string TryGetValue(this XElement root, string defaultValue)
        {
            try
            {
                return root.Value;
            }
            catch (Exception ex)
            {
                Logging.LogDebug("XmlExtensions", ex.Message);
            }

            return defaultValue;
        }

        public static string TryGetValue(this XElement root, string subName, string defaultValue)
        {
            try
            {
                return root.GetValue(subName);
            }
            catch (Exception ex)
            {
                Logging.LogDebug("XmlExtensions", ex.Message);
            }

            return defaultValue;
        }

        /// <summary>
        /// The strict reader returns null for a null root instead of throwing, so in that case this
        /// returns null, not defaultValue.
        /// </summary>
        public static string TryGetAttributeValue(this XElement root, string subName, string attrName, string defaultValue)
        {
            try
            {
                return GetAttributeValue(root, subName, attrName);
            }
            catch (Exception ex)
            {
                Logging.LogDebug("XmlExtensions", ex.Message);
            }

            return defaultValue;
        }

        public static string TryGetAttributeValue(this XElement root, string attrName, string defaultValue)
        {
            try
            {
                return GetAttributeValue(root, attrName);
            }
            catch (Exception ex)
            {
                Logging.LogDebug("XmlExtensions", ex.Message);
            }

            return defaultValue;
        }
    }
}
