/*
 * Static helpers that read nodes, element text and attribute values from both XmlNode trees and
 * XElement trees. The XmlNode lookups take XPath expressions evaluated by SelectSingleNode, while
 * the XElement lookups match direct child names only. Every strict reader first rejects a null
 * root with XmlException, and a missing node or attribute raises XmlException naming it; the
 * generic readers also convert the text with Convert.ChangeType in the invariant culture. Each Try
 * method wraps one strict reader, logs any exception at debug level and returns the given default.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace EldeTro
{
    public static class XmlHelpers
    {
        /// <summary>
        /// nodeName is evaluated against rootNode and subNodeName against the node it found; only
        /// the first match of each is used, and the error messages list the searched path from the
        /// inside out.
        /// </summary>
        public static string GetAttrValue(XmlNode rootNode, string nodeName, string subNodeName, string attributeName)
        {
            _IsNotNull(rootNode);

            var node = rootNode.SelectSingleNode(nodeName);
            if (node == null)
                throw new XmlException(string.Format("Node not found: {0} in {1}.", nodeName, rootNode.Name));

            var subNode = node.SelectSingleNode(subNodeName);
            if (subNode == null)
                throw new XmlException(string.Format("Node not found: {0} in {1} in {2}.", subNodeName, nodeName, rootNode.Name));

            var attribute = subNode.Attributes[attributeName];
            if (attribute == null)
                throw new XmlException(string.Format("Attribute not found: {0} in {1} in {2} in {3}.", attributeName, subNodeName, nodeName, rootNode.Name));

            return attribute.Value;
        }

        public static string GetAttrValue(XmlNode rootNode, string nodeName, string attributeName)
        {
            _IsNotNull(rootNode);

            var node = rootNode.SelectSingleNode(nodeName);
            if (node == null)
                throw new XmlException(string.Format("Node not found: {0} in {1}.", nodeName, rootNode.Name));

            var attribute = node.Attributes[attributeName];
            if (attribute == null)
                throw new XmlException(string.Format("Attribute not found: {0} in {1} in {2}.", attributeName, nodeName, rootNode.Name));

            return attribute.Value;
        }

        /// <summary>
        /// Wraps only the one-level overload, so a null root, missing node or missing attribute all
        /// yield defaultValue.
        /// </summary>
        public static string TryGetAttrValue(XmlNode rootNode, string nodeName, string attributeName, string defaultValue)
        {
            try
            {
                return GetAttrValue(rootNode, nodeName, attributeName);
            }
            catch (Exception ex)
            {
                Logging.LogDebug("XmlHelpers", ex.Message);
            }

            return defaultValue;
        }

        public static T GetAttrValue<T>(XElement root, string attrName)
        {
            _IsNotNull(root);

            var attribute = root.Attribute(attrName);
            if (attribute == null)
                throw new XmlException(string.Format("Attribute not found: {0} in {1}.", attrName, root.Name));

            // Parsing uses the invariant culture, so "3.5" read as double is 3.5 whatever the
            // machine's culture; text that cannot be parsed, such as "abc" as int, throws
            // FormatException.
            return (T)Convert.ChangeType(attribute.Value, typeof(T), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Conversion errors are caught too, so "yes" read as bool, which Convert rejects, returns
        /// defaultValue just like a missing attribute.
        /// </summary>
        public static T TryGetAttrValue<T>(XElement rootNode, string attributeName, T defaultValue)
        {
            try
            {
                return GetAttrValue<T>(rootNode, attributeName);
            }
            catch (Exception ex)
            {
                Logging.LogDebug("XmlHelpers", ex.Message);
            }

            return defaultValue;
        }

        /// <summary>
        /// Finds the first direct child named nodeName, not an XPath match, then reads and converts
        /// its attribute as above.
        /// </summary>
        public static T GetAttrValue<T>(XElement root, string nodeName, string attrName)
        {
            _IsNotNull(root);

            var node = root.Element(nodeName);
            if (node == null)
                throw new XmlException(string.Format("Node not found: {0} in {1}.", nodeName, root.Name));

            var attribute = node.Attribute(attrName);
            if (attribute == null)
                throw new XmlException(string.Format("Attribute not found: {0} in {1} in {2}.", attrName, nodeName, root.Name));

            return (T)Convert.ChangeType(attribute.Value, typeof(T), CultureInfo.InvariantCulture);
        }

        public static T TryGetAttrValue<T>(XElement root, string nodeName, string attrName, T defaultValue)
        {
            try
            {
                return GetAttrValue<T>(root, nodeName, attrName);
            }
            catch (Exception ex)
            {
                Logging.LogDebug("XmlHelpers", ex.Message);
            }

            return defaultValue;
        }

        /// <summary>
        /// Reads the attribute on rootNode itself, with no child lookup.
        /// </summary>
        public static string GetAttrValue(XmlNode rootNode, string attributeName)
        {
            _IsNotNull(rootNode);

            var attribute = rootNode.Attributes[attributeName];
            if (attribute == null)
                throw new XmlException(string.Format("Attribute not found: {0} in {1}.", attributeName, rootNode.Name));

            return attribute.Value;
        }

        /// <summary>
        /// Returns the first direct child with that name; later siblings of the same name are
        /// ignored.
        /// </summary>
        public static XElement GetElement(XElement rootNode, string nodeName)
        {
            _IsNotNull(rootNode);

            var node = rootNode.Element(nodeName);
            if (node == null)
                throw new XmlException(string.Format("Element not found: {0} in {1}.", nodeName, rootNode.Name));

            return node;
        }

        public static XmlNode GetNode(XmlNode rootNode, string nodeName)
        {
            _IsNotNull(rootNode);

            var node = rootNode.SelectSingleNode(nodeName);
            if (node == null)
                throw new XmlException(string.Format("Node not found: {0} in {1}.", nodeName, rootNode.Name));

            return node;
        }

        /// <summary>
        /// Never throws: a null root or bad XPath is logged and gives an empty list, and zero
        /// matches are logged and also give an empty list, so callers cannot tell these cases
        /// apart.
        /// </summary>
        public static IEnumerable<XmlNode> TryGetNodes(XmlNode rootNode, string xpath)
        {
            try
            {
                _IsNotNull(rootNode);

                var nodes = rootNode.SelectNodes(xpath);
                if (nodes.Count == 0)
                    Logging.LogDebug("XmlHelpers", string.Format("Nodes not found: {0} in {1}", xpath, rootNode.Name));

                // ToList copies the matches into a new list of XmlNode.
                return nodes.Cast<XmlNode>().ToList();
            }
            catch (Exception ex)
            {
                Logging.LogDebug("XmlHelpers", ex.Message);
            }

            return new List<XmlNode>();
        }

        /// <summary>
        /// Returns the matched node's inner markup, not its text: for a match
        /// &lt;a&gt;&lt;b&gt;x&lt;/b&gt;&lt;/a&gt; the result is "&lt;b&gt;x&lt;/b&gt;".
        /// </summary>
        public static string GetNodeInnerXmlValue(XmlElement root, string nodeName)
        {
            _IsNotNull(root);

            var node = GetNode(root, nodeName);

            return node.InnerXml;
        }

        /// <summary>
        /// Same lookup as the three-argument GetAttrValue&lt;T&gt;, but returns the attribute text
        /// without conversion.
        /// </summary>
        public static string GetXElementAttrValue(XElement root, string nodeName, string attrName)
        {
            _IsNotNull(root);

            var node = root.Element(nodeName);
            if (node == null)
                throw new XmlException(string.Format("Node not found: {0} in {1}.", nodeName, root.Name));

            var attribute = node.Attribute(attrName);
            if (attribute == null)
                throw new XmlException(string.Format("Attribute not found: {0} in {1} in {2}.", attrName, nodeName, root.Name));

            return attribute.Value;
        }

        /// <summary>
        /// A null root, missing child or missing attribute all yield defaultValue.
        /// </summary>
        public static string TryGetXElementAttrValue(XElement root, string nodeName, string attrName, string defaultValue)
        {
            try
            {
                return GetXElementAttrValue(root, nodeName, attrName);
            }
            catch (Exception ex)
            {
                Logging.LogDebug("XmlHelpers", ex.Message);
            }

            return defaultValue;
        }

        /// <summary>
        /// Reads the attribute on root itself and returns its raw text.
        /// </summary>
        public static string GetXElementAttrValue(XElement root, string attrName)
        {
            _IsNotNull(root);

            var attribute = root.Attribute(attrName);
            if (attribute == null)
                throw new XmlException(string.Format("Attribute not found: {0} in {1}.", attrName, root.Name));

            return attribute.Value;
        }

        /// <summary>
        /// Value joins the text of all descendant text nodes, so
        /// &lt;e&gt;&lt;x&gt;1&lt;/x&gt;2&lt;/e&gt; gives "12".
        /// </summary>
        public static string GetXElementValue(XElement root, string elementName)
        {
            _IsNotNull(root);

            var element = root.Element(elementName);
            if (element == null)
                throw new XmlException(string.Format("Element not found: {0} in {1}.", elementName, root.Name));

            return element.Value;
        }

        /// <summary>
        /// A null root or missing element gives defaultValue; an existing empty element gives "".
        /// </summary>
        public static string TryGetXElementValue(XElement root, string elementName, string defaultValue)
        {
            try
            {
                return GetXElementValue(root, elementName);
            }
            catch (Exception ex)
            {
                Logging.LogDebug("XmlHelpers", ex.Message);
            }

            return defaultValue;
        }

        /// <summary>
        /// Called first by the strict readers so a null root raises XmlException rather than a
        /// NullReferenceException later in the lookup.
        /// </summary>
        private static void _IsNotNull(XmlNode rootNode)
        {
            if (rootNode == null)
                throw new XmlException(string.Format("Root node not found."));
        }

        /// <summary>
        /// Same check for LINQ to XML roots, with the same message.
        /// </summary>
        private static void _IsNotNull(XElement rootNode)
        {
            if (rootNode == null)
                throw new XmlException(string.Format("Root node not found."));
        }
    }
}
