/*
 * The example's entry point: registers the invoice builder, then prints the header values, ids and
 * names of each XML file named on the command line, or says that no builder accepts it.
 */
using System;
using System.IO;
using TorleLix.Xml.Documents.XPath;

namespace InvoiceExample
{
    /// <summary>
    /// Plays the library's caller for the XML files given as arguments.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Prints each file's business document, or a line saying that it is not supported.
        /// </summary>
        /// <param name="args">Paths of XML files.</param>
        public static void Main(string[] args)
        {
            var manager = new BusinessDocumentManager();
            manager.Register(new InvoiceDocumentBuilder());

            foreach (var path in args)
            {
                var document = manager.CreateBusinessDocumentOrNull(File.ReadAllText(path));
                if (document == null)
                {
                    Console.WriteLine($"{path}: not a supported business document");
                    continue;
                }

                Console.WriteLine($"Invoice id: {document.GetInvoiceId()}");
                Console.WriteLine($"Root namespace: {document.GetDocumentRootNamespace()}");
                Console.WriteLine($"Local name: {document.GetDocumentLocalName()}");
                Console.WriteLine($"Customization id: {document.GetCustomizationId()}");
                Console.WriteLine($"Version: {document.GetDocumentVersion()}");
                Console.WriteLine($"Profile id: {document.GetProfileId()}");
                Console.WriteLine($"Issue date: {document.GetIssueDate()}");
                PrintParty("Sender", document.GetSender());
                PrintParty("Receiver", document.GetReceiver());
            }
        }

        private static void PrintParty(string label, IBusinessDocumentParty party)
        {
            foreach (var id in party.GetIds())
                Console.WriteLine($"{label} id: {id.Type}, scheme {id.SchemeId ?? "none"}, {id.Value}");
            foreach (var name in party.GetNames())
                Console.WriteLine($"{label} name: {name.Type}, {name.Value}");
        }
    }
}
