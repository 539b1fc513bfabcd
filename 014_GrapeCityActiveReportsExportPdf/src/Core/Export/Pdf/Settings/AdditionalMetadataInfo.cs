using GrapeCity.ActiveReports.Export.Pdf;

namespace GrapeCity.ActiveReports.Core.Export.Pdf.Settings
{
	/// <summary>
	/// An entry that the page report PDF export adds to the document's metadata.
	/// </summary>
	public sealed class AdditionalMetadataInfo
	{
		public AdditionalMetadataNamespace Namespace { get; set; }
		public string Key { get; set; }
		public string Value { get; set; }
	}
}
