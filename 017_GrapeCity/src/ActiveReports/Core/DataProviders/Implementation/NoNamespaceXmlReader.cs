/*
 * Reads XML as an XmlTextReader that hides namespaces: nodes report an empty namespace URI and
 * prefix, and Name gives only the local name, so prefixed names match plain ones.
 */
using System.IO;
using System.Xml;

namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
    internal class NoNamespaceXmlReader : XmlTextReader
    {
        public NoNamespaceXmlReader(TextReader reader)
            : base(reader)
        {
            // With no resolver, external resources the document references are not fetched.
            XmlResolver = null;
        }

        public NoNamespaceXmlReader(Stream input)
            : base(input)
        {
            XmlResolver = null;
        }

        public override string NamespaceURI => string.Empty;

        public override string Name => base.LocalName;

        public override string Prefix => string.Empty;
    }
}
