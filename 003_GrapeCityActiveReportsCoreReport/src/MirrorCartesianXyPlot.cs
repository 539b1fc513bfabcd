namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// This is mirror cartesian xy class.
	/// </summary>
	internal partial class MirrorCartesianXyPlot : CoordinateSystemDefinitionBase
	{
		/// <summary>
		/// The "new" modifier hides the ChartType constant inherited from
		/// CoordinateSystemDefinitionBase, so the value read depends on the static type used.
		/// </summary>
		public new const string ChartType = "MirrorCartesianXy";
	}
}
