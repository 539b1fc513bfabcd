/*
 * Captures one plot's name, the rectangles of its two axis views and a PointModel for each point;
 * the plot must be an ICartesianPlotView for the axis casts to succeed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Rendering
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class PlotModel
	{
		internal PlotModel(IPlotModel plot)
		{
			Name = plot.option.name;

			// When swapAxes is set, the x-axis view's rectangle is reported as AxisYBounds and the
			// y-axis view's as AxisXBounds.
			if (plot.option.config.swapAxes)
			{
				AxisYBounds = ConvertToRectangleF(((ICartesianPlotView)plot)._xAxisView()._rectangle());
				AxisXBounds = ConvertToRectangleF(((ICartesianPlotView)plot)._yAxisView()._rectangle());
			}
			else
			{
				AxisXBounds = ConvertToRectangleF(((ICartesianPlotView)plot)._xAxisView()._rectangle());
				AxisYBounds = ConvertToRectangleF(((ICartesianPlotView)plot)._yAxisView()._rectangle());
			}

			Points = plot.points.Select(b => new PointModel(b)).ToList();
		}

		/// <summary>
		/// Copies Left, Top, width and height, narrowing each to float.
		/// </summary>
		private static RectangleF ConvertToRectangleF(IRectangle ap)
			=> new RectangleF((float)ap.Left, (float)ap.Top, (float)ap.width, (float)ap.height);

		[EditorBrowsable(EditorBrowsableState.Never)]
		public string Name { get; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RectangleF? AxisXBounds { get; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RectangleF? AxisYBounds { get; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public List<PointModel> Points { get; }
	}
}
