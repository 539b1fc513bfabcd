namespace GrapeCity.ActiveReports.Export.Pdf
{
	/// <summary>
	/// The XMP namespace of an additional metadata entry.
	/// </summary>
	public enum AdditionalMetadataNamespace
	{
		PurlOrg,
		NsAdobeComXap,
		NsAdobeComPdf
	}
}
