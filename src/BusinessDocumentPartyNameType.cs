/*
 * Party name kinds as bit flags, so Name | Legal = 6 marks a name that is both.
 */
using System;

namespace TorleLix.Xml.Documents.XPath
{
    /// <summary>
    /// Combinable party name types used by <see cref="IBusinessDocumentParty"/>.
    /// </summary>
    [Flags]
    public enum BusinessDocumentPartyNameType
    {
        Other = 1 << 0, // = 1
        Name = 1 << 1, // = 2
        Legal = 1 << 2, // = 4
    }
}
