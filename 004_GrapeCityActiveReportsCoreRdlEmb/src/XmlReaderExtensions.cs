/*
 * Maps the namespace URI of the reader's current node to an RDL schema year, such as 2003 or 2010,
 * through NamespaceUriMapper.
 */
using System.Xml;
using GrapeCity.ActiveReports.Rdl;
namespace GrapeCity.ActiveReports.Core.Rdl.Embedded
{
	internal static class XmlReaderExtensions
	{
		public static int RdlVersion(this XmlReader reader)
		{
			NamespaceUriIdentifier namespaceUriIdentifier = NamespaceUriMapper.GetNamespaceUriIdentifier(reader.NamespaceURI);
			if (namespaceUriIdentifier != NamespaceUriIdentifier.Rdl2003)
			{
				switch (namespaceUriIdentifier)
				{
				case NamespaceUriIdentifier.Rdl2008:
					return 2008;
				case NamespaceUriIdentifier.Rdl2010:
					return 2010;
				}
				// Every identifier other than 2003, 2008 and 2010 falls back to 2005.
				return 2005;
			}
			return 2003;
		}
	}
}
