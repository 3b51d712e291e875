/*
 * Tests for BusinessDocumentManager: registering builders and picking a typed document for XML,
 * with builders that count how often they are asked.
 */
using System.Xml;
using System.Xml.Linq;
using Xunit;

namespace TorleLix.Xml.Documents.XPath.Tests
{
    public class BusinessDocumentManagerTests
    {
        private const string Xml = "<Invoice xmlns=\"urn:test\"><ID>1</ID></Invoice>";

        /// <summary>
        /// The first registered builder that returns a document wins, from an XDocument and from a
        /// string, and later builders are not asked.
        /// </summary>
        [Fact]
        public void CreateBusinessDocumentOrNull_FirstAcceptingBuilderWins()
        {
            var declining = new CountingBuilder(null);
            var accepting = new CountingBuilder(new EmptyDocument());
            var later = new CountingBuilder(new EmptyDocument());
            var manager = new BusinessDocumentManager();
            manager.Register(declining);
            manager.Register(accepting);
            manager.Register(later);

            Assert.Same(accepting.Document, manager.CreateBusinessDocumentOrNull(XDocument.Parse(Xml)));
            Assert.Same(accepting.Document, manager.CreateBusinessDocumentOrNull(Xml));
            Assert.Equal(2, declining.Calls);
            Assert.Equal(0, later.Calls);
        }

        /// <summary>
        /// A builder registered twice is asked once, and when no builder accepts the result is null.
        /// </summary>
        [Fact]
        public void Register_Twice_AsksOnceAndNoneAcceptingGivesNull()
        {
            var declining = new CountingBuilder(null);
            var manager = new BusinessDocumentManager();
            manager.Register(declining);
            manager.Register(declining);

            Assert.Null(manager.CreateBusinessDocumentOrNull(Xml));
            Assert.Equal(1, declining.Calls);
        }

        /// <summary>
        /// A null document, or one without a root, gives null before any builder is asked.
        /// </summary>
        [Fact]
        public void CreateBusinessDocumentOrNull_NoRoot_AsksNoBuilder()
        {
            var accepting = new CountingBuilder(new EmptyDocument());
            var manager = new BusinessDocumentManager();
            manager.Register(accepting);

            Assert.Null(manager.CreateBusinessDocumentOrNull((XDocument)null));
            Assert.Null(manager.CreateBusinessDocumentOrNull(new XDocument()));
            Assert.Equal(0, accepting.Calls);
        }

        /// <summary>
        /// Malformed XML text throws instead of giving null.
        /// </summary>
        [Fact]
        public void CreateBusinessDocumentOrNull_MalformedText_Throws()
        {
            Assert.Throws<XmlException>(() => new BusinessDocumentManager().CreateBusinessDocumentOrNull("<Invoice>"));
        }

        private class CountingBuilder : IBusinessDocumentBuilder
        {
            public CountingBuilder(IBusinessDocument document)
            {
                this.Document = document;
            }

            public IBusinessDocument Document { get; }

            public int Calls { get; private set; }

            public IBusinessDocument CreateBusinessDocumentOrNull(XDocument document)
            {
                this.Calls++;
                return this.Document;
            }
        }

        private class EmptyDocument : IBusinessDocument
        {
            public string GetInvoiceId() => null;
            public string GetDocumentRootNamespace() => null;
            public string GetDocumentLocalName() => null;
            public string GetCustomizationId() => null;
            public string GetDocumentVersion() => null;
            public string GetProfileId() => null;
            public string GetIssueDate() => null;
            public IBusinessDocumentParty GetReceiver() => null;
            public IBusinessDocumentParty GetSender() => null;
        }
    }
}
