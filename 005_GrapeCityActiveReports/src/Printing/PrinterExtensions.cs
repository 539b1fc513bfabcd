using System;
using System.Drawing.Printing;
using GrapeCity.ActiveReports.Win.Internal;

namespace GrapeCity.ActiveReports.Printing
{
	using PageSettings = System.Drawing.Printing.PageSettings;
	using PrinterSettings = System.Drawing.Printing.PrinterSettings;
	/// <summary>
	/// Extension methods that convert printer and page settings from/to Gdi.
	/// </summary>
	public static class PrinterExtensions
	{
		/// <summary>
		/// Converts a <see cref="IPrinterSettings"/> to  <see cref="PrinterSettings"/>.
		/// </summary>
		/// <param name="ps">The printer settings.</param>
		/// <returns><see cref="PrinterSettings"/> acquiring the same state as the specified printer information.</returns>
		public static PrinterSettings ToGdi(this IPrinterSettings ps)
		{
			// Null or invalid settings yield a fresh default PrinterSettings rather than null.
			if (ps?.IsValid != true)
			{
				return new PrinterSettings();
			}

			var result = new PrinterSettings()
			{
				Collate = ps.Collate,
				Copies = ps.Copies,
				Duplex = ps.Duplex.ToGdi(),
				MaximumPage = ps.MaximumPage,
				MinimumPage = ps.MinimumPage,
				PrintRange = ps.PrintRange,
				FromPage = ps.FromPage,
				ToPage = ps.ToPage,
				PrintToFile = ps.PrintToFile,
				PrinterName = ps.PrinterName,
			};
			// An empty file name keeps the default from the new instance instead of overwriting
			// it.
			result.PrintFileName = string.IsNullOrEmpty(ps.PrintFileName) ? result.PrintFileName : ps.PrintFileName;
			result.DefaultPageSettings.Color = ps.DefaultPageSettings.Color;
			result.DefaultPageSettings.Landscape = ps.DefaultPageSettings.Landscape;
			// Each page setting maps through its own ToGdi; a null source value assigns null.
			result.DefaultPageSettings.Margins = ps.DefaultPageSettings.Margins?.ToGdi();
			result.DefaultPageSettings.PaperSize = ps.DefaultPageSettings.PaperSize?.ToGdi();
			result.DefaultPageSettings.PaperSource = ps.DefaultPageSettings.PaperSource?.ToGdi();
			return result;
		}

		/// <summary>
		/// Converts a <see cref="PrinterSettings"/> to <see cref="IPrinterSettings"/>.
		/// </summary>
		/// <param name="ps">The printer settings.</param>
		/// <returns>Serializable printer information.</returns>
		public static IPrinterSettings FromGdi(this PrinterSettings ps)
		{
			// Unlike ToGdi, a null input gives null here, not a default object.
			if (ps == null)
			{
				return null;
			}
			return new PrinterSettingsWrapper(ps);
		}

		/// <summary>
		/// Converts a <see cref="IPageSettings"/> to <see cref="PageSettings"/>.
		/// </summary>
		/// <param name="ps">The page settings.</param>
		/// <returns><see cref="PageSettings"/> acquiring the same state as the specified printer information.</returns>
		public static PageSettings ToGdi(this IPageSettings ps)
		{
			// A null input gives default PageSettings; the reverse conversion returns null
			// instead.
			if (ps == null)
			{
				return new PageSettings();
			}
			var result = new PageSettings()
			{
				Color = ps.Color,
				Landscape = ps.Landscape,
			};
			result.Margins = ps.Margins?.ToGdi();
			result.PaperSize = ps.PaperSize?.ToGdi();
			result.PaperSource = ps.PaperSource?.ToGdi();
			return result;
		}

		/// <summary>
		/// Converts a <see cref="PageSettings"/> to <see cref="IPageSettings"/>.
		/// </summary>
		/// <param name="ps">The page settings.</param>
		/// <returns>Serializable printer information.</returns>
		public static IPageSettings FromGdi(this PageSettings ps)
		{
			if (ps == null)
			{
				return null;
			}
			return new PageSettingsWrapper(ps);
		}
	}
}
