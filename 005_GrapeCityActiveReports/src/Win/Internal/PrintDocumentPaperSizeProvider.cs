/*
 * Reports paper sizes for a PrintDocument: the paper list and the default size come from its
 * printer settings, and width and height are that default converted to inches. Printer validity is
 * read once per instance, and if it is invalid at that read, width and height stay at 11 by 8.5.
 */
using System.Drawing;
using System.Drawing.Printing;

namespace GrapeCity.ActiveReports.Win.Internal
{
	using PrinterSettings = System.Drawing.Printing.PrinterSettings;
	internal class PrintDocumentPaperSizeProvider : PaperSizeProviderBase
	{
		private readonly PrintDocument _printDocument;
		private bool _isPrinterSettingsValid;
		private SizeF _paperSizeInch = new SizeF(11, 8.5f);
		private bool _printerSettingsDirty = true;
		private bool _paperSizeDirty = true;

		public PrintDocumentPaperSizeProvider(PrintDocument printDocument)
		{
			_printDocument = printDocument;
		}

		public override PaperSize DefaultPaperSize
		{
			get => _defaultPaperSize ?? (_defaultPaperSize = _printDocument.DefaultPageSettings.PaperSize);
		}

		public override PrinterSettings.PaperSizeCollection PaperSizes
		{
			get => _printDocument.PrinterSettings.PaperSizes;
		}

		private void CalcPaperSizeInInch()
		{
			if (!_isPrinterSettingsValid || !_paperSizeDirty)
				return;
			// PaperSize measures in hundredths of an inch, so 850 by 1100 becomes 8.5 by 11; the
			// dirty flag limits this to one computation per paper change.
			_paperSizeInch = new SizeF(DefaultPaperSize.Width / 100f,
				DefaultPaperSize.Height / 100f);
			_paperSizeDirty = false;
		}

		public override float PaperWidth
		{
			get
			{
				EnsurePrinterSettingsValid();
				CalcPaperSizeInInch();
				return _paperSizeInch.Width;
			}
		}
		public override float PaperHeight
		{
			get
			{
				EnsurePrinterSettingsValid();
				CalcPaperSizeInInch();
				return _paperSizeInch.Height;
			}
		}
		public override PaperSize PaperSize
		{
			get
			{
				CalcPaperSizeInInch();
				return DefaultPaperSize;
			}
			set
			{
				_paperSizeDirty = true;
				_printDocument.DefaultPageSettings.PaperSize = value;
				// Clearing the cache makes DefaultPaperSize re-read the paper just assigned to the
				// document.
				_defaultPaperSize = null;
			}
		}

		private void EnsurePrinterSettingsValid()
		{
			if (!_printerSettingsDirty)
				return;
			_isPrinterSettingsValid = _printDocument.PrinterSettings.IsValid;
			_printerSettingsDirty = false;
		}

	}
}
