/*
 * Adapts System.Drawing printer and page settings to the library's own settings interfaces,
 * reading each value from the wrapped GDI object when asked. Margins go from hundredths of an inch
 * to inches on the way in and back on the way out. Duplex and margins also convert back to GDI.
 */
using System;
using GrapeCity.ActiveReports.Printing;
using GrapeCity.ActiveReports.Document.Section;
using GdiPageSettings = System.Drawing.Printing.PageSettings;
using GdiPrinterSettings = System.Drawing.Printing.PrinterSettings;

namespace GrapeCity.ActiveReports.Win.Internal
{
	/// <summary>
	/// Reads the settings of a GDI printer.
	/// </summary>
	internal sealed class PrinterSettingsWrapper : IPrinterSettings
	{
		private readonly GdiPrinterSettings _settings;

		public PrinterSettingsWrapper(GdiPrinterSettings settings)
		{
			_settings = settings;
		}

		public bool IsValid => _settings.IsValid;
		public bool Collate => _settings.Collate;
		public short Copies => _settings.Copies;
		/// <summary>
		/// Cast by number, so each library Duplex value must line up with the GDI value of the same
		/// number.
		/// </summary>
		public Duplex Duplex => (Duplex)_settings.Duplex;
		public int MaximumPage => _settings.MaximumPage;
		public int MinimumPage => _settings.MinimumPage;
		public System.Drawing.Printing.PrintRange PrintRange => _settings.PrintRange;
		public int FromPage => _settings.FromPage;
		public int ToPage => _settings.ToPage;
		public bool PrintToFile => _settings.PrintToFile;
		public string PrinterName => _settings.PrinterName;
		public string PrintFileName => _settings.PrintFileName;
		/// <summary>
		/// A new page wrapper is made on each read, over the printer's current default page
		/// settings.
		/// </summary>
		public IPageSettings DefaultPageSettings => new PageSettingsWrapper(_settings.DefaultPageSettings);
	}

	/// <summary>
	/// Reads the settings of a GDI page; margins become inches.
	/// </summary>
	internal sealed class PageSettingsWrapper : IPageSettings
	{
		private readonly GdiPageSettings _settings;

		public PageSettingsWrapper(GdiPageSettings settings)
		{
			_settings = settings;
		}

		public bool Color => _settings.Color;
		public bool Landscape => _settings.Landscape;

		public Margins Margins
		{
			get
			{
				var margins = _settings.Margins;
				// Hundredths to inches: a GDI left margin of 75 reads as 0.75.
				return margins == null ? null : new Margins(margins.Left / 100f, margins.Top / 100f, margins.Right / 100f, margins.Bottom / 100f);
			}
		}

		public PaperSize PaperSize
		{
			get
			{
				var paperSize = _settings.PaperSize;
				// Width and height are not converted; they stay in hundredths of an inch, as the
				// library PaperSize keeps them.
				return paperSize == null ? null : new PaperSize((PaperKind)paperSize.Kind, paperSize.PaperName, paperSize.Width, paperSize.Height);
			}
		}

		public PaperSource PaperSource
		{
			get
			{
				var paperSource = _settings.PaperSource;
				// The source kind is cast by number, just as the paper kind is above.
				return paperSource == null ? null : new PaperSource((PaperSourceKind)paperSource.Kind, paperSource.SourceName);
			}
		}
	}

	/// <summary>
	/// Conversions of printing values to GDI.
	/// </summary>
	internal static class GdiPrintingExtensions
	{
		public static System.Drawing.Printing.Duplex ToGdi(this Duplex duplex)
		{
			return (System.Drawing.Printing.Duplex)duplex;
		}

		/// <summary>
		/// Inches to hundredths of an inch.
		/// </summary>
		public static System.Drawing.Printing.Margins ToGdi(this Margins margins)
		{
			// Rounds to the nearest hundredth, so 0.754 inch becomes 75. The GDI constructor takes
			// left, right, top, bottom, which is why Right comes second.
			return new System.Drawing.Printing.Margins((int)Math.Round(margins.Left * 100), (int)Math.Round(margins.Right * 100),
				(int)Math.Round(margins.Top * 100), (int)Math.Round(margins.Bottom * 100));
		}
	}
}
