using GrapeCity.ActiveReports.Document.Section;
namespace GrapeCity.ActiveReports.Printing
{
	/// <summary>
	/// Printer settings that can be kept apart from a printer (see <see cref="PrinterExtensions"/>).
	/// </summary>
	public interface IPrinterSettings
	{
		bool IsValid { get; }
		bool Collate { get; }
		short Copies { get; }
		Duplex Duplex { get; }
		int MaximumPage { get; }
		int MinimumPage { get; }
		System.Drawing.Printing.PrintRange PrintRange { get; }
		int FromPage { get; }
		int ToPage { get; }
		bool PrintToFile { get; }
		string PrinterName { get; }
		string PrintFileName { get; }
		IPageSettings DefaultPageSettings { get; }
	}

	/// <summary>
	/// Page settings that can be kept apart from a printer; margins are in inches.
	/// </summary>
	public interface IPageSettings
	{
		bool Color { get; }
		bool Landscape { get; }
		Margins Margins { get; }
		PaperSize PaperSize { get; }
		PaperSource PaperSource { get; }
	}
}
