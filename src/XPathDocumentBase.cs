/*
 * Wraps an XDocument so that XPath queries can use namespace prefixes declared by a derived class.
 * Every Load overload ends in Load(XDocument), which stores the document and builds a namespace
 * manager filled from GetNamespaces. All query methods then pass that manager to the LINQ to XML
 * XPath extensions. Load must run before any query or ToString, and loading again replaces the
 * document and the prefixes together.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace TorleLix.Xml.Documents.XPath
{
    /// <summary>
    /// A base class to allow you to parse XML documents either by loading them in one of many ways or by
    /// supplying an XmlDocument or XPathDocument class instance. With this XML you then execute XPath
    /// statements using the various methods that are available.
    /// </summary>
    public abstract class XPathDocumentBase
    {
        public XDocument Xml { get; protected set; }
        /// <summary>
        /// Created from the loaded document so the namespace manager can be built on its name
        /// table.
        /// </summary>
        protected XPathNavigator Navigator;
        protected XmlNamespaceManager Manager;

        /// <summary>
        /// This must return the namespaces valid for this type of documents, key is the prefix, (xmlns:prefix), and the value is the uri.
        /// </summary>
        /// <returns>Prefix, URI</returns>
        protected abstract Dictionary<string, string> GetNamespaces();

        /// <summary>
        /// Load an XML document to be checked, with the added abilities of this class it allows you to do things like query the document.
        /// </summary>
        /// <param name="xml">The XML document to be examined</param>
        public void Load(XDocument xml)
        {
            Xml = xml;

            Navigator = Xml.CreateNavigator();
            if (Navigator.NameTable == null)
                throw new Exception("Xml doesn't have a name table.");

            // Every prefix and URI from GetNamespaces is added here. A prefix used in a query but
            // not added here makes the XPath call throw.
            Manager = new XmlNamespaceManager(Navigator.NameTable);

            foreach (var ns in GetNamespaces())
            {
                // An empty prefix key sets the manager's default namespace. XPath 1.0 does not
                // apply that to unprefixed names, so elements in a namespace still need a prefix
                // in queries.
                Manager.AddNamespace(ns.Key, ns.Value);
            }
        }

        /// <summary>
        /// Load an XML document to be checked, with the added abilities of this class it allows you to do things like query the document.
        /// </summary>
        /// <param name="xml">The XML document to be examined</param>
        public void Load(string xml)
        {
            Load(XDocument.Parse(xml));
        }

        /// <summary>
        /// Load an XML document to be checked, with the added abilities of this class it allows you to do things like query the document.
        /// </summary>
        /// <param name="xml">The XmlElement document to be examined</param>
        /// <exception cref="Exception"></exception>
        public void Load(XmlElement xml)
        {
            // The element is serialized to text and reparsed, so the loaded document is separate
            // from the XmlElement and later edits to it are not seen.
            Load(xml.OuterXml);
        }

        /// <summary>
        /// Load an XML document to be checked, with the added abilities of this class it allows you to do things like query the document.
        /// </summary>
        /// <param name="xml">The XElement document to be examined</param>
        /// <exception cref="Exception"></exception>
        public void Load(XElement xml)
        {
            // The element becomes the root of a new XDocument, so queries starting with / begin at
            // this element.
            Load(new XDocument(xml));
        }

        /// <summary>
        /// Load an XML document to be checked, with the added abilities of this class it allows you to do things like query the document.
        /// </summary>
        /// <param name="xml">The XmlDocument document to be examined</param>
        /// <exception cref="Exception"></exception>
        public void Load(XmlDocument xml)
        {
            // Only the document element is passed on, so the XML declaration and any comments or
            // processing instructions outside the root are not kept.
            Load(xml.DocumentElement);
        }

        /// <summary>
        /// Evaluate an XPathExpression and get a value back that is based on your query.
        /// </summary>
        /// <typeparam name="T">Type of the return value.</typeparam>
        /// <param name="xpath">An XPathExpression object that can be used for evaluation.</param>
        /// <returns>Value of the evaluation, eventually default(T) is returned.</returns>
        public T Evaluate<T>(XPathExpression xpath)
        {
            // Only the expression text is used. Any namespace context set on the XPathExpression
            // is ignored, and the prefixes from GetNamespaces apply instead.
            return Evaluate<T>(xpath.Expression);
        }

        /// <summary>
        /// Evaluate an XPath and get a value back that is based on your query.
        /// </summary>
        /// <param name="xpath">An XPath query to check the document.</param>
        /// <returns>Null or a string that is based on the query.</returns>
        public string Evaluate(string xpath)
        {
            // A query that yields a node set, such as //cbc:ID, cannot be cast to string. Wrap it
            // as string(//cbc:ID) to get the text of the first match.
            return Evaluate<string>(xpath);
        }

        /// <summary>
        /// Evaluate an XPath and get a value back that is based on your query.
        /// </summary>
        /// <typeparam name="T">Type of the return value.</typeparam>
        /// <param name="xpath">An XPath query to check the document.</param>
        /// <returns>Value of the evaluation, eventually default(T) is returned.</returns>
        public T Evaluate<T>(string xpath)
        {
            // A null, empty or whitespace query returns default(T) without touching the document.
            // That is null for string and 0 for double.
            if (string.IsNullOrWhiteSpace(xpath))
            {
                return default(T);
            }

            // XPathEvaluate returns a bool, double, string or a sequence of nodes, and the direct
            // cast throws InvalidCastException unless T matches that runtime type. For example,
            // count(...) yields a double, so Evaluate<double>("count(//cac:Party)") works while
            // Evaluate<int> with the same query throws.
            return (T)Xml.XPathEvaluate(xpath, Manager);
        }

        /// <summary>
        /// Evaluate an XPath and get a list of elements back that is based on the query.
        /// </summary>
        /// <param name="expression">An XPath query to check the document.</param>
        /// <returns>An enumerable with the resulting elements.</returns>
        public IEnumerable<XElement> GetElements(string expression)
        {
            return Xml.XPathSelectElements(expression, Manager);
        }

        /// <summary>
        /// Evaluate an XPath and get a list of elements back that is based on the query.
        /// </summary>
        /// <param name="node">The node from which to start, this could be gotten by for example another GetElement(s).</param>
        /// <param name="expression">An XPath query to check the document.</param>
        /// <returns>An enumerable with the resulting elements.</returns>
        public IEnumerable<XElement> GetElementsXElement(XNode node, string expression)
        {
            // Relative expressions start at node, so GetElementsXElement(party, "cbc:Name") looks
            // only at that party's own child elements.
            return node.XPathSelectElements(expression, Manager);
        }

        /// <summary>
        /// Evaluate an XPath and get a single element back. If the query returns several only the
        /// first element is returned.
        /// </summary>
        /// <param name="expression">An XPath query to check the document.</param>
        /// <returns>Null or an element that is based on the query.</returns>
        public XElement GetElement(string expression)
        {
            return Xml.XPathSelectElement(expression, Manager);
        }

        /// <summary>
        /// Evaluate an XPath and get a single element back. If the query returns several only the
        /// first element is returned.
        /// </summary>
        /// <param name="node">The node from which to start, this could be gotten by for example another GetElement(s).</param>
        /// <param name="expression">An XPath query to check the document.</param>
        /// <returns>Null or an element that is based on the query.</returns>
        public XElement GetElement(XNode node, string expression)
        {
            return node.XPathSelectElement(expression, Manager);
        }

        /// <summary>
        /// Get the element and return its value. This method exist to be able to easily chain it, so that null values never is causing exceptions.
        /// </summary>
        /// <example>GetElementValue(GetElement("//cac:PostalAddress") "count(cac:Address)")</example>
        /// <param name="node">The node from which to start.</param>
        /// <param name="expression">An XPath query to check the document.</param>
        /// <returns>Null or the value that is based on the query.</returns>
        public string GetElementValue(XNode node, string expression)
        {
            // A missing node or a missing element gives null instead of throwing. Value
            // joins all descendant text, so an element with child elements returns their texts run
            // together.
            return node == null ? null : GetElement(node, expression)?.Value;
        }

        public override string ToString()
        {
            // Serializes with LINQ to XML's default indentation and leaves out the XML
            // declaration.
            return Xml.ToString();
        }
    }
}
