using System.Drawing.Printing;

namespace GrapeCity.ActiveReports.Win.Printing
{
	/// <summary>
	/// A paper size of a given kind that no printer has to report: the kind is kept as the raw kind,
	/// so <see cref="PaperSize.Kind"/> gives it back. Width and height are in hundredths of an inch.
	/// </summary>
	public class DDPaperSize : PaperSize
	{
		public DDPaperSize(PaperKind kind, string name, int width, int height)
			: base(name, width, height)
		{
			RawKind = (int)kind;
		}
	}
}
