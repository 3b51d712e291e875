/*
 * Party id kinds as bit flags, so one id can carry several, for example Legal | Tax = 12.
 */
using System;

namespace TorleLix.Xml.Documents.XPath
{
    /// <summary>
    /// Combinable party id types used by <see cref="IBusinessDocumentParty"/>.
    /// </summary>
    [Flags]
    public enum BusinessDocumentPartyIdType
    {
        Other = 1 << 0, // = 1
        Transport = 1 << 1, // = 2
        Legal = 1 << 2, // = 4
        Tax = 1 << 3, // = 8,
    }
}
