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
}
