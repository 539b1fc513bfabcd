namespace GrapeCity.ActiveReports.Rdl
{
	/// <summary>The report definition formats a template's root namespace can name.</summary>
	internal enum NamespaceUriIdentifier
	{
		Unknown,
		Rdl2003,
		Rdl2005,
		Rdl2008,
		Rdl2010
	}
}
