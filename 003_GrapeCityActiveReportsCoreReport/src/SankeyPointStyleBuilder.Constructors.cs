namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	// The constructors the sankey plot views build their flow and node style builders with: whether the style is a
	// symbol's, and the builder of the point colors (the legend's colors when none).
	internal partial class SankeyPointStyleBuilder
	{
		public SankeyPointStyleBuilder(bool isSymbolStyle = false, IPointColorBuilder colorBuilder = null) : base(isSymbolStyle, colorBuilder)
		{
		}
	}

	internal partial class SankeyNodeStyleProcessor
	{
		public SankeyNodeStyleProcessor(bool isSymbolStyle = false, IPointColorBuilder colorBuilder = null) : base(isSymbolStyle, colorBuilder)
		{
		}
	}
}
