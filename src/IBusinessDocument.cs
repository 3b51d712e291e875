/*
 * Contracts for the typed documents that builders produce and the manager returns. A builder
 * returns null to decline XML, which lets the manager try the next one. A document exposes header
 * values as strings and its sender and receiver as parties. Each party lists ids, with a scheme
 * and type flags, and names, with type flags.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace TorleLix.Xml.Documents.XPath
{
    /// <summary>
    /// All documents like Invoice, CreditNote and ApplicationResponse implements this.
    /// </summary>
    public interface IBusinessDocument
    {
        string GetInvoiceId();
        string GetDocumentRootNamespace();
        string GetDocumentLocalName();
        string GetCustomizationId();
        string GetDocumentVersion();
        string GetProfileId();
        string GetIssueDate();
        IBusinessDocumentParty GetReceiver();
        IBusinessDocumentParty GetSender();
    }

    /// <summary>
    /// Builds an IBusinessDocument from XML, returns null when the XML is not supported by the builder.
    /// </summary>
    public interface IBusinessDocumentBuilder
    {
        IBusinessDocument CreateBusinessDocumentOrNull(XDocument document);
    }

    public interface IBusinessDocumentParty
    {
        List<IBusinessDocumentPartyId> GetIds();
        List<IBusinessDocumentPartyName> GetNames();
    }

    public interface IBusinessDocumentPartyId
    {
        string SchemeId { get; }
        string Value { get; }
        BusinessDocumentPartyIdType Type { get; }
    }

    public interface IBusinessDocumentPartyName
    {
        string Value { get; }
        BusinessDocumentPartyNameType Type { get; }
    }
}
