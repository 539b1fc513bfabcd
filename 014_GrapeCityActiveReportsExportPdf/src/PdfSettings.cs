using System.Collections.Generic;
using GrapeCity.ActiveReports.Export.Pdf.Settings;
using GrapeCity.ActiveReports.ImageRenderers.PageControl;
using AdditionalMetadataInfo = GrapeCity.ActiveReports.Core.Export.Pdf.Settings.AdditionalMetadataInfo;
using AttachmentInfo = GrapeCity.ActiveReports.Core.Export.Pdf.Settings.AttachmentInfo;

namespace GrapeCity.ActiveReports.Export.Pdf
{
	/// <summary>
	/// Everything the page report PDF export needs to know to write a report. PdfSettingsBuilder fills the
	/// members (and the members of the objects they hold) whose names match the keys of the rendering settings.
	/// </summary>
	public sealed class PdfSettings
	{
		/// <summary>First page to write (1-based); 0: from the first page.</summary>
		public int StartPage { get; set; }
		/// <summary>Last page to write (1-based); 0: to the last page.</summary>
		public int EndPage { get; set; }
		public bool PrintOnOpen { get; set; }
		public RenderingInfo RenderingInfo { get; } = new RenderingInfo();
		public DocumentInfo DocumentInfo { get; } = new DocumentInfo();
		public ViewerPreferences ViewerPreferences { get; } = new ViewerPreferences();
		/// <summary>
		/// The print dialog presets, filled from their own keys (PageScaling, DuplexMode, NumberOfCopies, …); the
		/// "PrintPresets" key holds no values of its own.
		/// </summary>
		public PrintPresets PrintOptions { get; } = new PrintPresets();
		public SecurityInfo Security { get; } = new SecurityInfo();
		public WatermarkSettings Watermark { get; } = new WatermarkSettings();
		public SigningInfo SigningInfo { get; } = new SigningInfo();
		public List<AdditionalMetadataInfo> AdditionalMetadata { get; } = new List<AdditionalMetadataInfo>();
		public List<AttachmentInfo> Attachments { get; } = new List<AttachmentInfo>();
		public PageControllerSettings PageSettings { get; } = new PageControllerSettings();
	}
}
