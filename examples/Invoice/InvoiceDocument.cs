/*
 * A UBL 2.1 invoice read with XPath, and the builder that hands it to BusinessDocumentManager for
 * XML whose root element is a UBL invoice. This is the library's caller's part.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using TorleLix.Xml.Documents.XPath;

namespace InvoiceExample
{
    /// <summary>
    /// A UBL 2.1 invoice whose header values and parties are read with XPath.
    /// </summary>
    public class InvoiceDocument : XPathDocumentBase, IBusinessDocument
    {
        /// <summary>
        /// The namespace of a UBL 2.1 invoice's root element.
        /// </summary>
        public const string RootNamespace = "urn:oasis:names:specification:ubl:schema:xsd:Invoice-2";

        /// <summary>
        /// The prefixes that the queries below use: inv for the root, cac and cbc for the components.
        /// </summary>
        protected override Dictionary<string, string> GetNamespaces()
        {
            return new Dictionary<string, string>
            {
                { "inv", RootNamespace },
                { "cac", "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2" },
                { "cbc", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2" },
            };
        }

        /// <summary>The invoice's cbc:ID.</summary>
        public string GetInvoiceId()
        {
            return this.Evaluate("string(/inv:Invoice/cbc:ID)");
        }

        /// <summary>The namespace of the root element.</summary>
        public string GetDocumentRootNamespace()
        {
            return this.Evaluate("namespace-uri(/*)");
        }

        /// <summary>The local name of the root element.</summary>
        public string GetDocumentLocalName()
        {
            return this.Evaluate("local-name(/*)");
        }

        /// <summary>The invoice's cbc:CustomizationID.</summary>
        public string GetCustomizationId()
        {
            return this.Evaluate("string(/inv:Invoice/cbc:CustomizationID)");
        }

        /// <summary>The invoice's cbc:UBLVersionID.</summary>
        public string GetDocumentVersion()
        {
            return this.Evaluate("string(/inv:Invoice/cbc:UBLVersionID)");
        }

        /// <summary>The invoice's cbc:ProfileID.</summary>
        public string GetProfileId()
        {
            return this.Evaluate("string(/inv:Invoice/cbc:ProfileID)");
        }

        /// <summary>The invoice's cbc:IssueDate.</summary>
        public string GetIssueDate()
        {
            return this.Evaluate("string(/inv:Invoice/cbc:IssueDate)");
        }

        /// <summary>The customer's party.</summary>
        public IBusinessDocumentParty GetReceiver()
        {
            return new InvoiceParty(this, this.GetElement("/inv:Invoice/cac:AccountingCustomerParty/cac:Party"));
        }

        /// <summary>The supplier's party.</summary>
        public IBusinessDocumentParty GetSender()
        {
            return new InvoiceParty(this, this.GetElement("/inv:Invoice/cac:AccountingSupplierParty/cac:Party"));
        }
    }

    /// <summary>
    /// Builds an InvoiceDocument for XML whose root element is a UBL 2.1 Invoice.
    /// </summary>
    public class InvoiceDocumentBuilder : IBusinessDocumentBuilder
    {
        private static readonly XName Root = XName.Get("Invoice", InvoiceDocument.RootNamespace);

        /// <summary>
        /// Returns the loaded invoice, or null when the root element is not a UBL invoice.
        /// </summary>
        public IBusinessDocument CreateBusinessDocumentOrNull(XDocument document)
        {
            if (document.Root.Name != Root)
                return null;

            var invoice = new InvoiceDocument();
            invoice.Load(document);
            return invoice;
        }
    }
}
