/*
 * Turns a report definition's XML namespace URI into the RDL schema version it names, by exact
 * match against four known URIs.
 */
namespace GrapeCity.ActiveReports.Rdl
{
	/// <summary>Maps the namespace URI of a report definition to the format it names.</summary>
	internal static class NamespaceUriMapper
	{
		public static NamespaceUriIdentifier GetNamespaceUriIdentifier(string namespaceUri)
		{
			switch (namespaceUri)
			{
			// Matching is ordinal and case-sensitive. A null URI, or any other text such as one
			// with a trailing slash, gives Unknown.
			case "http://schemas.microsoft.com/sqlserver/reporting/2003/10/reportdefinition":
				return NamespaceUriIdentifier.Rdl2003;
			case "http://schemas.microsoft.com/sqlserver/reporting/2005/01/reportdefinition":
				return NamespaceUriIdentifier.Rdl2005;
			case "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition":
				return NamespaceUriIdentifier.Rdl2008;
			case "http://schemas.microsoft.com/sqlserver/reporting/2010/01/reportdefinition":
				return NamespaceUriIdentifier.Rdl2010;
			default:
				return NamespaceUriIdentifier.Unknown;
			}
		}
	}
}
