using System;
using System.ComponentModel;
using GrapeCity.ActiveReports.ImageRenderers.PageControl;
using GrapeCity.ActiveReports.Export.Pdf.Section.Signing;
using GrapeCity.ActiveReports.Export.Pdf.Section.Internal;

namespace GrapeCity.ActiveReports.Export.Pdf.Section.Internal
{
	/// <summary>
	/// Represents settings used during pdf rendering.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class RenderingSettings
	{
		/// <summary>
		/// Gets or sets the watermark settings.
		/// </summary>
		public WatermarkSettings WatermarkSettings { get; set; }

		/// <summary>
		/// Gets or sets the digital signature configurations.
		/// </summary>
		public PdfSignature Signature { get; set; }

		/// <summary>
		/// Gets or sets the security configurations.
		/// </summary>
		public PdfSecurity Security { get; set; }

		/// <summary>
		/// Gets or sets the print presets such as page mode and zoom behaviour.
		/// </summary>
		public PrintPresets PrintPresets { get; set; }

		/// <summary>
		/// Gets or sets the aditional information of pdf document.
		/// </summary>
		public PdfDocumentOptions Options { get; set; }

		/// <summary>
		/// Gets or sets value which indicates whether to compress objects inside file.
		/// </summary>
		public bool Compress { get; set; }

		/// <summary>
		/// Gets or sets value which indicates optimization location.
		/// </summary>
		public string OptimizeMemoryLocation { get; set; }

		/// <summary>
		/// Gets or sets value which indicates whether to save memory by using temp file.
		/// </summary>
		public bool OptimizeMemory { get; set; }

		/// <summary>
		/// Gets or sets value whitch indicates the version of the PDF standart which will be supported.
		/// </summary>
		public PdfVersion Version { get; set; }

		/// <summary>
		/// Gets or sets value which indicate how the images should be interpolated when saving the pdf.
		/// </summary>
		public Enums.ImageInterpolation ImageInterpolation { get; set; }

		/// <summary>
		/// When true indicates that metafile images should be converted to PNG during export.
		/// </summary>
		public bool ConvertMetaToPng { get; set; }

		/// <summary>
		/// Gets or sets value which indicates whether to export bookmarks or not.
		/// </summary>
		public bool ExportBookmarks { get; set; }

		/// <summary>
		/// Gets or sets the quality of compression for images embedded into pdf.
		/// </summary>
		public ImageQuality ImageQuality { get; set; }

		/// <summary>
		/// Gets or sets value which indicate resolution of images inside pdf document.
		/// </summary>
		public int Resolution { get; set; }

		/// <summary>
		/// Gets the font names that should not be added to the PDF document.
		/// </summary>
		public string NeverEmbedFonts { get; set; }

		/// <summary>
		/// Gets or sets the font to use if an unembedded font is not present on the machine.
		/// </summary>
		public string FontFallback { get; set; }
		
		/// <summary>
		/// Gets or sets the range of pages to be exported.
		/// </summary>
		public string PageRange { get; set; }
	}
}
