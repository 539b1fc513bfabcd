using System.Collections.Generic;
using GrapeCity.ActiveReports.Chart.Graphics;

namespace GrapeCity.ActiveReports.Chart.Core
{
	/// <summary>
	/// A group of series of one type drawn together in an area, against the same axes.
	/// </summary>
	internal sealed class SeriesElement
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
