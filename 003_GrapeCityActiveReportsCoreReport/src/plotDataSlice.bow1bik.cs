/*
 * Abstract points view over a slice that also remembers the plot it belongs to and a filtered
 * flag; subclasses supply the points.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Base class for Plot with DataSlice
	/// </summary>
	internal abstract class PlotSliceView : SliceView, IPointsView, IDataItemsHost, IInterfaceQuery
	{
		private readonly IPlotData plot;
		private bool filtered;

		public PlotSliceView(IPlotData plot, ISlice data) : base(data)
		{
			this.plot = plot;
			_filtered = (ChartDataLoader.GetIntValue(0) != 0);
		}

		public abstract List<IDataPoint> _points();

		public bool _filtered
		{
			get
			{
				return filtered;
			}
			set
			{
				// Unlike the data point's flag, setting this never raises a change callback.
				filtered = value;
			}
		}

		public IPlotData Plot2() => plot;


		public virtual IInterfaceQuery queryInterface(string type)
		{
			return null;
		}
	}
}
