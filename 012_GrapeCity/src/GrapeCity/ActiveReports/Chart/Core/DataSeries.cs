using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Chart.Core
{
	/// <summary>
	/// The points of one series as the engine draws them, listed in legends by its name and color.
	/// </summary>
	internal sealed class DataSeries : LegendEntry
	{
		public sealed class Point
		{
			public Point(object xValue, double[] yValues)
			{
				XValue = xValue;
				YValues = yValues;
			}

			public object XValue { get; }

			public double[] YValues { get; }
		}

		public List<Point> Points { get; } = new List<Point>();

		/// <summary>The format of the category labels this series asks for, if any.</summary>
		public string CategoryAxisFormat { get; set; }
	}
}
