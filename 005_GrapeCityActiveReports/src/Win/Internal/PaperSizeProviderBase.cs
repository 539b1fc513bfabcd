using System.Drawing.Printing;

namespace GrapeCity.ActiveReports.Win.Internal
{
	/// <summary>
	/// Source of the paper sizes offered for a document and of the one chosen; widths and heights
	/// are in inches.
	/// </summary>
	internal abstract class PaperSizeProviderBase
	{
		/// <summary>
		/// The default size once read; a provider clears it when the default changes.
		/// </summary>
		protected PaperSize _defaultPaperSize;

		public abstract PaperSize DefaultPaperSize { get; }

		public abstract System.Drawing.Printing.PrinterSettings.PaperSizeCollection PaperSizes { get; }

		public abstract float PaperWidth { get; }

		public abstract float PaperHeight { get; }

		public abstract PaperSize PaperSize { get; set; }
	}
}
