/*
 * A style applier for rankflow nodes that passes a fixed flag and an optional point colour builder
 * to its base.
 */
using GrapeCity.ActiveReports.Core.Rdl.I;
using GrapeCity.DataVisualization.Services;
using GrapeCity.DataVisualization.Options;
using System; namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class RectangleElementSet<TNode> : SeriesStyleApplier2<TNode> where TNode : IRankflowNode
	{
		public RectangleElementSet(IPointColorBuilder colorBuilder = null) : base(ChartDataLoader.GetIntValue(0) != 0, colorBuilder)
		{

		}
	}
}
