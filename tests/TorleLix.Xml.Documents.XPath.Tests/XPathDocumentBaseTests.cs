/*
 * Tests for XPathDocumentBase: loading XML in each form, evaluating XPath, selecting elements and
 * serialising, through a subclass whose prefixes x and y differ from the document's own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Xunit;

namespace TorleLix.Xml.Documents.XPath.Tests
{
    public class XPathDocumentBaseTests
    {
        private const string Sample =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<r:Root xmlns:r=\"urn:root\" xmlns:c=\"urn:child\">" +
            "<c:Party><c:Name>A</c:Name></c:Party>" +
            "<c:Party><c:Name>B</c:Name><c:Id>7</c:Id></c:Party>" +
            "</r:Root>";

        /// <summary>
        /// Each Load overload leaves a document that answers queries with the declared prefixes.
        /// </summary>
        [Theory]
        [InlineData("XDocument")]
        [InlineData("string")]
        [InlineData("XElement")]
        [InlineData("XmlElement")]
        [InlineData("XmlDocument")]
        public void Load_EachForm_AnswersWithDeclaredPrefixes(string form)
        {
            var document = new SampleDocument();
            var xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(Sample);
            switch (form)
            {
                case "XDocument": document.Load(XDocument.Parse(Sample)); break;
                case "string": document.Load(Sample); break;
                case "XElement": document.Load(XElement.Parse(Sample)); break;
                case "XmlElement": document.Load(xmlDocument.DocumentElement); break;
                case "XmlDocument": document.Load(xmlDocument); break;
            }

            Assert.Equal("B", document.Evaluate("string(/x:Root/y:Party[2]/y:Name)"));
        }

        /// <summary>
        /// Loading again replaces the document, and a prefix that is not declared throws.
        /// </summary>
        [Fact]
        public void Load_Again_ReplacesAndUndeclaredPrefixThrows()
        {
            var document = Loaded();
            document.Load("<r:Root xmlns:r=\"urn:root\"><r:Other/></r:Root>");

            Assert.Equal(0d, document.Evaluate<double>("count(//y:Party)"));
            Assert.True(document.Evaluate<bool>("boolean(/x:Root/x:Other)"));
            Assert.Throws<XPathException>(() => document.Evaluate("string(//r:Other)"));
        }

        /// <summary>
        /// Evaluate gives the string, double or bool that XPath yields, and default(T) for a blank
        /// query without touching the document.
        /// </summary>
        [Fact]
        public void Evaluate_ReturnsXPathResult()
        {
            var document = Loaded();

            Assert.Equal("A", document.Evaluate("string(//y:Name)"));
            Assert.Equal(2d, document.Evaluate<double>("count(//y:Party)"));
            Assert.True(document.Evaluate<bool>("boolean(//y:Id)"));
            Assert.Equal("7", document.Evaluate<string>(XPathExpression.Compile("string(//y:Id)")));
            Assert.Equal(0d, new SampleDocument().Evaluate<double>(" "));
        }

        /// <summary>
        /// A node set asked for as a string, and a double asked for as an int, throw.
        /// </summary>
        [Fact]
        public void Evaluate_WrongType_ThrowsInvalidCast()
        {
            var document = Loaded();

            Assert.Throws<InvalidCastException>(() => document.Evaluate("//y:Name"));
            Assert.Throws<InvalidCastException>(() => document.Evaluate<int>("count(//y:Party)"));
        }

        /// <summary>
        /// Elements are selected from the root or relative to a node, and GetElementValue gives the
        /// text, or null where the element or the node it starts from is missing.
        /// </summary>
        [Fact]
        public void GetElements_FromRootAndRelativeToNode()
        {
            var document = Loaded();
            var first = document.GetElement("/x:Root/y:Party");
            var second = document.GetElement("/x:Root/y:Party[2]");

            Assert.Equal(new[] { "A", "B" }, document.GetElements("//y:Name").Select(e => e.Value));
            Assert.Equal(new[] { "A" }, document.GetElementsXElement(first, "y:Name").Select(e => e.Value));
            Assert.Equal("7", document.GetElement(second, "y:Id").Value);
            Assert.Equal("B", document.GetElementValue(second, "y:Name"));
            Assert.Null(document.GetElementValue(first, "y:Id"));
            Assert.Null(document.GetElementValue(document.GetElement("//y:Missing"), "y:Name"));
        }

        /// <summary>
        /// ToString gives the loaded document without its XML declaration.
        /// </summary>
        [Fact]
        public void ToString_LeavesOutDeclaration()
        {
            Assert.StartsWith("<r:Root", Loaded().ToString());
        }

        private static SampleDocument Loaded()
        {
            var document = new SampleDocument();
            document.Load(Sample);
            return document;
        }

        private class SampleDocument : XPathDocumentBase
        {
            protected override Dictionary<string, string> GetNamespaces()
            {
                return new Dictionary<string, string> { { "x", "urn:root" }, { "y", "urn:child" } };
            }
        }
    }
}
