/*
 * Immutable paper size and paper source values that convert to their System.Drawing counterparts.
 * Each conversion builds a new GDI object and carries the kind across as its raw integer.
 */
namespace GrapeCity.ActiveReports.Printing
{
	/// <summary>
	/// A paper size; width and height in hundredths of an inch.
	/// </summary>
	public sealed class PaperSize
	{
		public PaperSize(PaperKind kind, string paperName, int width, int height)
		{
			Kind = kind;
			PaperName = paperName;
			Width = width;
			Height = height;
		}

		public PaperKind Kind { get; }
		public string PaperName { get; }
		public int Width { get; }
		public int Height { get; }

		public System.Drawing.Printing.PaperSize ToGdi()
		{
			// The GDI name, width and height constructor makes a custom size, so RawKind is set
			// afterwards to carry the kind across.
			return new System.Drawing.Printing.PaperSize(PaperName, Width, Height) { RawKind = (int)Kind };
		}
	}

	/// <summary>
	/// A paper tray.
	/// </summary>
	public sealed class PaperSource
	{
		public PaperSource(PaperSourceKind kind, string sourceName)
		{
			Kind = kind;
			SourceName = sourceName;
		}

		public PaperSourceKind Kind { get; }
		public string SourceName { get; }

		public System.Drawing.Printing.PaperSource ToGdi()
		{
			return new System.Drawing.Printing.PaperSource { RawKind = (int)Kind, SourceName = SourceName };
		}
	}
}
