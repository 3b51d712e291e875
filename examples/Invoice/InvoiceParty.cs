/*
 * A party of a UBL 2.1 invoice, read relative to its cac:Party element, with the small id and name
 * classes that it lists.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using TorleLix.Xml.Documents.XPath;

namespace InvoiceExample
{
    /// <summary>
    /// The ids and names of one cac:Party element.
    /// </summary>
    public class InvoiceParty : IBusinessDocumentParty
    {
        private readonly XPathDocumentBase document;
        private readonly XElement party;

        /// <summary>
        /// A party read from its cac:Party element with the prefixes of the document it lies in.
        /// </summary>
        public InvoiceParty(XPathDocumentBase document, XElement party)
        {
            this.document = document;
            this.party = party;
        }

        /// <summary>
        /// The endpoint, legal and tax ids, each with its schemeID attribute.
        /// </summary>
        public List<IBusinessDocumentPartyId> GetIds()
        {
            var ids = new List<IBusinessDocumentPartyId>();
            this.AddIds(ids, "cbc:EndpointID", BusinessDocumentPartyIdType.Transport);
            this.AddIds(ids, "cac:PartyLegalEntity/cbc:CompanyID", BusinessDocumentPartyIdType.Legal);
            this.AddIds(ids, "cac:PartyTaxScheme/cbc:CompanyID", BusinessDocumentPartyIdType.Tax);
            return ids;
        }

        /// <summary>
        /// The party name and the legal registration name.
        /// </summary>
        public List<IBusinessDocumentPartyName> GetNames()
        {
            var names = new List<IBusinessDocumentPartyName>();
            this.AddNames(names, "cac:PartyName/cbc:Name", BusinessDocumentPartyNameType.Name);
            this.AddNames(names, "cac:PartyLegalEntity/cbc:RegistrationName", BusinessDocumentPartyNameType.Legal);
            return names;
        }

        private void AddIds(List<IBusinessDocumentPartyId> ids, string expression, BusinessDocumentPartyIdType type)
        {
            foreach (var element in this.document.GetElementsXElement(this.party, expression))
                ids.Add(new InvoicePartyId((string)element.Attribute("schemeID"), element.Value, type));
        }

        private void AddNames(List<IBusinessDocumentPartyName> names, string expression, BusinessDocumentPartyNameType type)
        {
            foreach (var element in this.document.GetElementsXElement(this.party, expression))
                names.Add(new InvoicePartyName(element.Value, type));
        }
    }

    /// <summary>
    /// One id of a party.
    /// </summary>
    public class InvoicePartyId : IBusinessDocumentPartyId
    {
        /// <summary>
        /// An id with its scheme, null where the element has no schemeID, its value and its type.
        /// </summary>
        public InvoicePartyId(string schemeId, string value, BusinessDocumentPartyIdType type)
        {
            this.SchemeId = schemeId;
            this.Value = value;
            this.Type = type;
        }

        /// <inheritdoc/>
        public string SchemeId { get; }

        /// <inheritdoc/>
        public string Value { get; }

        /// <inheritdoc/>
        public BusinessDocumentPartyIdType Type { get; }
    }

    /// <summary>
    /// One name of a party.
    /// </summary>
    public class InvoicePartyName : IBusinessDocumentPartyName
    {
        /// <summary>
        /// A name with its value and its type.
        /// </summary>
        public InvoicePartyName(string value, BusinessDocumentPartyNameType type)
        {
            this.Value = value;
            this.Type = type;
        }

        /// <inheritdoc/>
        public string Value { get; }

        /// <inheritdoc/>
        public BusinessDocumentPartyNameType Type { get; }
    }
}
