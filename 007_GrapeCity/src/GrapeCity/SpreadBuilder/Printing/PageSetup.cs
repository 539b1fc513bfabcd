namespace GrapeCity.SpreadBuilder.Printing
{
	/// <summary>
	/// How a sheet is printed: orientation, paper, page order and margins (in inches).
	/// </summary>
	public class PageSetup
	{
		public PagePrintOrientation Orientation { get; set; } = PagePrintOrientation.Portrait;
		/// <summary>
		/// Paper size number as the spreadsheet formats count them (1 is Letter, 9 is A4).
		/// </summary>
		public short PaperSize { get; set; } = 1;
		public PagePrintOrder PrintOrder { get; set; } = PagePrintOrder.DownThenOver;
		public float LeftMargin { get; set; } = 0.75f;
		public float RightMargin { get; set; } = 0.75f;
		public float TopMargin { get; set; } = 1f;
		public float BottomMargin { get; set; } = 1f;
	}
}
