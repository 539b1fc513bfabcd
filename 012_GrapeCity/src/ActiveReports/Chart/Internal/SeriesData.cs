using System.Collections;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Chart.Graphics;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// A series as a renderer reads it: its style, its points, its value sets in the order the
	/// renderer reads them, and the style of each point.
	/// </summary>
	internal sealed class SeriesData : ISeriesProvider, IMouseHandler
	{
		public SeriesData(string name, SeriesElement style, IList points)
		{
			Name = name;
			Style = style;
			Points = points;
		}

		public string Name { get; }

		/// <summary>The series' style.</summary>
		public SeriesElement Style;

		/// <summary>The points.</summary>
		public IList Points;

		/// <summary>The value sets.</summary>
		public SeriesWrapperCollection ValueSets = new SeriesWrapperCollection();

		/// <summary>The handler of the regions drawn for the series.</summary>
		public IMouseHandler MouseHandler
		{
			get { return this; }
		}

		/// <summary>The points' styles.</summary>
		public List<ChartItem> PointStyles = new List<ChartItem>();

		public ChartItem GetItem(int index)
		{
			return PointStyles[index];
		}
	}
}
