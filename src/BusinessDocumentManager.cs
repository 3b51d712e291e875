/*
 * Picks a typed business document for a piece of XML by asking each registered builder in turn.
 * Builders are kept in registration order, and the first one to return a non-null document wins.
 * When several builders could accept the same XML, registration order therefore decides which one
 * builds it.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace TorleLix.Xml.Documents.XPath
{
    /// <summary>
    /// Manager for documents implementing IBusinessDocument.
    /// Contains registered builders for converting XML to IBusinessDocument.
    /// <see cref="CreateBusinessDocumentOrNull(XDocument)"/>.
    /// </summary>
    public class BusinessDocumentManager
    {
        protected List<IBusinessDocumentBuilder> Builders = new List<IBusinessDocumentBuilder>();

        /// <summary>
        /// Register a builder to create a specific IBusinessDocument.
        /// </summary>
        /// <param name="builder">The builder to call to build IBusinessDocument objects.</param>
        public void Register(IBusinessDocumentBuilder builder)
        {
            // Duplicate registrations are ignored. Contains uses the builder's Equals, which is
            // reference equality unless the builder overrides it.
            if (!this.Builders.Contains(builder))
                this.Builders.Add(builder);
        }

        /// <summary>
        /// Creates an IBusinessDocument using the first registered builder that accepts the XML.
        /// </summary>
        /// <param name="xml">The XML to parse.</param>
        /// <returns>IBusinessDocument else null.</returns>
        public IBusinessDocument CreateBusinessDocumentOrNull(XDocument xml)
        {
            // A null document, or one without a root element, returns null before any builder is
            // asked.
            if (xml?.Root?.Name == null)
                return null;

            foreach (var builder in this.Builders)
            {
                var document = builder.CreateBusinessDocumentOrNull(xml);
                if (document != null)
                    return document;
            }

            return null;
        }

        /// <summary>
        /// Creates an IBusinessDocument using the first registered builder that accepts the XML.
        /// </summary>
        /// <param name="xml">The XML to parse.</param>
        /// <returns>IBusinessDocument else null.</returns>
        public IBusinessDocument CreateBusinessDocumentOrNull(string xml)
        {
            // XDocument.Parse throws on malformed XML instead of returning null.
            return CreateBusinessDocumentOrNull(XDocument.Parse(xml));
        }
    }
}
