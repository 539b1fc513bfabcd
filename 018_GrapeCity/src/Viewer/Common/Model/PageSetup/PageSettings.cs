namespace GrapeCity.Viewer.Common.Model.PageSetup
{
	/// <summary>
	/// Units of a paper size's name and figures.
	/// </summary>
	public enum PaperSizeUnit
	{
		US,
		Metric
	}

	/// <summary>
	/// A paper: its name and size (inches).
	/// </summary>
	public class PaperSize
	{
		public PaperSize(string name, PaperSizeUnit unit, Size size)
		{
			Name = name;
			Unit = unit;
			Size = size;
		}

		public string Name { get; }

		public PaperSizeUnit Unit { get; }

		public Size Size { get; }
	}

	/// <summary>
	/// The page setup of a report: orientation, paper, and whether the paper is the printer's default.
	/// </summary>
	public class PageSettings
	{
		public PageSettings(Orientation orientation, PaperSize paperSize, bool defaultPaperSize)
		{
			Orientation = orientation;
			PaperSize = paperSize;
			DefaultPaperSize = defaultPaperSize;
		}

		public Orientation Orientation { get; }

		public PaperSize PaperSize { get; }

		public bool DefaultPaperSize { get; }
	}
}
