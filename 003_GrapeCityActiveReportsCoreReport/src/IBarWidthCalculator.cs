namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// This api is used to calculate the bar width 
	/// </summary>
	internal interface IBarWidthCalculator
	{
		/// <summary>
		/// Computes the bar width for the plot model from an optional width.
		/// </summary>
		double buildBarWidthOption(IPlotModel px, double? width);

	}
	internal interface IBarWidthPolicyOwner : IInterfaceQuery
	{
		/// <summary>
		/// Builds the bar width calculator.
		/// </summary>
		IBarWidthCalculator buildBarWidthOptionPolicy();
	}
}
