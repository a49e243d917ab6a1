/*
 * Tests the class factory, which builds an object from an XML node's class attribute and passes
 * the node to the constructor. Also tests the static encoding setting and the thread counter. The
 * three plug-in classes give the factory one type found by its ClassName attribute, one found by
 * its type name, and one whose constructor throws.
 */
using System;
using System.Text;
using System.Xml;
using ClassFactoryNamespace;
using Xunit;

namespace Tests.Core
{
    [ClassName("Tests.Core.Named")]
    public class NamedPlugin
    {
        public XmlNode Node;
        public NamedPlugin(XmlNode node) { Node = node; }
    }

    public class PlainPlugin
    {
        public PlainPlugin(XmlNode node) { }
    }

    [ClassName("Tests.Core.Throwing")]
    public class ThrowingPlugin
    {
        public ThrowingPlugin(XmlNode node) { throw new InvalidOperationException("bad node"); }
    }

    public class ClassFactoryTests
    {
        /// <summary>
        /// Wraps the given attribute text in a Folder element and returns it as the document's
        /// root.
        /// </summary>
        static XmlNode Node(string attributes)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<Folder " + attributes + " />");
            return doc.DocumentElement;
        }

        [Fact]
        public void CreateObject_FindsByClassNameAndByTypeName_PassingTheNode()
        {
            TestHost.EnsureEntryAssembly();
            XmlNode node = Node("Class=\"Tests.Core.Named\"");
            NamedPlugin named = Assert.IsType<NamedPlugin>(ClassFactory.CreateObject(node));
            Assert.Same(node, named.Node);

            // A lowercase class attribute naming the bare type PlainPlugin must still resolve. An
            // unknown name must give null, not an exception.
            Assert.IsType<PlainPlugin>(ClassFactory.CreateObject(Node("class=\"PlainPlugin\"")));
            Assert.Null(ClassFactory.CreateObject(Node("Class=\"NoSuchClass\"")));
        }

        [Fact]
        public void CreateObject_WithoutClassAttribute_Throws()
        {
            TestHost.EnsureEntryAssembly();
            Exception e = Assert.Throws<Exception>(() => ClassFactory.CreateObject(Node("Name=\"x\"")));
            Assert.Contains("'Class' attribute missing", e.Message);
        }

        [Fact]
        public void CreateObject_ThrowingConstructor_IsReportedInErrors()
        {
            TestHost.EnsureEntryAssembly();
            // A constructor that throws must yield null, with its message kept in
            // ClassFactory.Errors.
            Assert.Null(ClassFactory.CreateObject(Node("Class=\"Tests.Core.Throwing\"")));
            Assert.Contains("bad node", ClassFactory.Errors);
        }

        [Fact]
        public void SetEncoding_UsesValidCodePage_ElseAscii()
        {
            AppConfiguration.SetEncoding("65001");
            Assert.Equal(65001, AppConfiguration.Encoding.CodePage);
            // Null, empty, non-numeric and unknown code pages must each fall back to ASCII.
            // Encoding is static, so this test leaves it at ASCII.
            foreach (string bad in new[] { null, "", "abc", "999999" })
            {
                AppConfiguration.SetEncoding(bad);
                Assert.Equal(Encoding.ASCII, AppConfiguration.Encoding);
            }
        }

        [Fact]
        public void ThreadCounter_CountsUpToMaxAndBackToZero()
        {
            ThreadCounter.ThreadCounterClass counter = new ThreadCounter.ThreadCounterClass();
            counter.MaxThreads = 2;
            Assert.True(counter.IsZero());
            counter.Inc();
            Assert.False(counter.IsMax());
            counter.Inc();
            Assert.True(counter.IsMax());
            counter.Dec();
            counter.Dec();
            // A third Dec on an already empty counter must still leave IsZero true.
            counter.Dec();
            Assert.True(counter.IsZero());
        }
    }
}
