using System.Collections.Generic;
using GrapeCity.ActiveReports.Chart.Core;

namespace GrapeCity.ActiveReports.Chart.Graphics
{
	/// <summary>
	/// A series element of the engine. As a group it holds series of one type drawn together in
	/// an area, against the same axes; the style elements of series and points derive from it.
	/// </summary>
	internal class SeriesElement
	{
		public ChartType ChartType { get; set; }

		public float ZOrder { get; set; }

		public Line SeriesLine { get; set; }

		public AnnotationElement Annotation { get; set; }

		public AntiAliasMode AntiAliasing { get; set; }

		public List<DataSeries> DataSeries { get; } = new List<DataSeries>();

		/// <summary>The legend lines of the group: one per series.</summary>
		public List<LegendEntry> LegendEntries
		{
			get { return new List<LegendEntry>(DataSeries); }
		}
	}
}
