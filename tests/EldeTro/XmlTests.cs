/*
 * Tests the XML extension methods and XmlHelpers on one shared fixture. Lookups without a default
 * throw XmlException when an element or attribute is missing. Try variants return the given
 * default instead, and typed variants convert attribute text to the requested type. Other tests
 * check number parsing under a comma-decimal culture, the source names in log output and
 * angle-bracket unescaping.
 */
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using EldeTro;
using EldeTro.Extenstions;
using Tests.DalroLia;
using Xunit;

namespace Tests.EldeTro
{
    public class XmlTests
    {
        /// <summary>
        /// Tests only read this fixture. The first sub has text and b="two"; the second is empty
        /// with b="3". The positional and typed checks rely on that order.
        /// </summary>
        private static readonly XElement Root = XElement.Parse("<root a=\"1\"><sub b=\"two\">text</sub><sub b=\"3\" /></root>");

        [Fact]
        public void XmlExtensionsConvertAndGet()
        {
            XmlNode node = Root.AsXmlNode();
            Assert.Equal("two", node.SelectSingleNode("sub").Attributes["b"].Value);
            // FirstChild of the converted node is the first sub, converted back without its text
            // changing.
            Assert.Equal("<sub b=\"two\">text</sub>", node.FirstChild.AsXElement().ToString());

            var doc = new XmlDocument();
            doc.LoadXml("<other />");
            // Passing a document makes the node owned by it; XmlDocument refuses to append a node
            // owned by another document.
            XmlNode imported = Root.AsXmlNode(doc);
            Assert.Same(doc, imported.OwnerDocument);
            doc.DocumentElement.AppendChild(imported);
            Assert.Equal("1", doc.SelectSingleNode("other/root/@a").Value);

            Assert.Equal("text", Root.GetValue("sub"));
            Assert.Equal("1", Root.GetAttributeValue("a"));
            Assert.Equal("two", Root.GetAttributeValue("sub", "b"));
            // On a null element the extension returns null instead of throwing.
            Assert.Null(((XElement)null).GetAttributeValue("a"));
        }

        [Fact]
        public void XmlExtensionsThrowOrFallBackOnMissingParts()
        {
            Assert.Throws<XmlException>(() => Root.GetValue("none"));
            Assert.Throws<XmlException>(() => Root.GetAttributeValue("none"));
            Assert.Throws<XmlException>(() => Root.GetAttributeValue("none", "b"));

            // With no element name, TryGetValue reads the element's own text, so the default "d"
            // is not used.
            Assert.Equal("text", Root.Element("sub").TryGetValue("d"));
            Assert.Equal("d", Root.TryGetValue("none", "d"));
            Assert.Equal("d", Root.TryGetAttributeValue("none", "d"));
            Assert.Equal("d", Root.TryGetAttributeValue("sub", "none", "d"));
            Assert.Equal("two", Root.TryGetAttributeValue("sub", "b", "d"));
        }

        [Fact]
        public void XmlHelpersGetValuesOrThrow()
        {
            XmlNode node = Root.AsXmlNode();
            Assert.Equal("two", XmlHelpers.GetAttrValue(node, "sub", "b"));
            Assert.Equal("1", XmlHelpers.GetAttrValue(node, "a"));
            // Starting from the parent, the steps root, sub[2] and b select the second sub's
            // attribute, "3".
            Assert.Equal("3", XmlHelpers.GetAttrValue(node.ParentNode, "root", "sub[2]", "b"));
            // The generic overload converts the attribute text "1" to an int.
            Assert.Equal(1, XmlHelpers.GetAttrValue<int>(Root, "a"));
            Assert.Equal("two", XmlHelpers.GetAttrValue<string>(Root, "sub", "b"));
            Assert.Equal("text", XmlHelpers.GetNodeInnerXmlValue((XmlElement)node, "sub"));
            Assert.Equal("text", XmlHelpers.GetXElementValue(Root, "sub"));
            Assert.Equal("two", XmlHelpers.GetXElementAttrValue(Root, "sub", "b"));
            Assert.Equal("1", XmlHelpers.GetXElementAttrValue(Root, "a"));
            Assert.Same(Root.Element("sub"), XmlHelpers.GetElement(Root, "sub"));
            // Both sub nodes come back in document order.
            Assert.Equal(new[] { "two", "3" }, XmlHelpers.TryGetNodes(node, "sub").Select(n => n.Attributes["b"].Value));

            Assert.Throws<XmlException>(() => XmlHelpers.GetNode(node, "none"));
            Assert.Throws<XmlException>(() => XmlHelpers.GetAttrValue(node, "sub", "none"));
            // A null node raises XmlException rather than a NullReferenceException.
            Assert.Throws<XmlException>(() => XmlHelpers.GetAttrValue((XmlNode)null, "a"));
            Assert.Throws<XmlException>(() => XmlHelpers.GetElement(Root, "none"));

            Assert.Equal("d", XmlHelpers.TryGetAttrValue(node, "none", "b", "d"));
            Assert.Equal(7, XmlHelpers.TryGetAttrValue(Root, "none", 7));
            // The first sub's b is "two", which does not convert to int, so the default 7 comes
            // back.
            Assert.Equal(7, XmlHelpers.TryGetAttrValue(Root, "sub", "b", 7));
            Assert.Equal("d", XmlHelpers.TryGetXElementAttrValue(Root, "none", "b", "d"));
            Assert.Equal("d", XmlHelpers.TryGetXElementValue(Root, "none", "d"));
            Assert.Empty(XmlHelpers.TryGetNodes(node, "none"));
            // A null start node gives an empty result instead of throwing.
            Assert.Empty(XmlHelpers.TryGetNodes(null, "sub"));
        }

        [Fact]
        public void XmlHelpersReadNumbersAsWrittenUnderACommaCulture()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // de-DE uses a comma as its decimal separator, so "1.5" parsed with the current
            // culture would not give 1.5.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                XElement root = XElement.Parse("<root v=\"1.5\"><sub v=\"2.25\" /></root>");
                Assert.Equal(1.5m, XmlHelpers.GetAttrValue<decimal>(root, "v"));
                Assert.Equal(2.25m, XmlHelpers.GetAttrValue<decimal>(root, "sub", "v"));
            }
            finally
            {
                // Restores the culture so later tests on this thread are unaffected.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void XmlLookupsLogUnderTheirOwnSourceName()
        {
            // Run returns the console text written while the action runs.
            string console = LoggerDomain.Run(LoggerDomain.Console("*", ""), () =>
            {
                ((XElement)null).GetAttributeValue("a");
                XmlHelpers.TryGetNodes(Root.AsXmlNode(), "none");
            });

            // Each line carries a level code and the logging class in braces.
            Assert.Contains("[E00] {XmlExtensions} Cannot obtain value from attribute: a.", console);
            Assert.Contains("[D00] {XmlHelpers} Nodes not found: none in root", console);
        }

        [Fact]
        public void SpecialXmlCharsReplacerUnescapesAngleBrackets()
        {
            ISpecialXmlCharsReplacer replacer = new SpecialXmlCharsReplacer();
            // &lt; and &gt; become brackets while &amp; stays as written; null passes straight
            // through.
            Assert.Equal("<a>&amp;</a>", replacer.Replace("&lt;a&gt;&amp;&lt;/a&gt;"));
            Assert.Null(replacer.Replace(null));
        }
    }
}
