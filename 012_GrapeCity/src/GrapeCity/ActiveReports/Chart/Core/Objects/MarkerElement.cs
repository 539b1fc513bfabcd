using GrapeCity.ActiveReports.Chart.Graphics;

namespace GrapeCity.ActiveReports.Chart.Core.Objects
{
	/// <summary>
	/// The style of markers whose size follows a value; a marker made from another takes its
	/// style.
	/// </summary>
	internal sealed class MarkerElement : SeriesItem
	{
		public MarkerElement(SeriesElement parent, MarkerStyles.MarkerType type)
		{
			MarkerElement from = parent as MarkerElement;
			MarkerType = type;
			if (from != null)
			{
				Outline = from.Outline;
				Fill = from.Fill;
				MaxSize = from.MaxSize;
				MaxValue = from.MaxValue;
				MinValue = from.MinValue;
			}
		}

		/// <summary>The shape.</summary>
		public MarkerStyles.MarkerType MarkerType;

		/// <summary>The outline.</summary>
		public Line Outline;

		/// <summary>The fill.</summary>
		public FillElement Fill = new FillElement(new Backdrop(System.Drawing.Color.Gray));

		/// <summary>The largest marker, as a fraction of the shorter axis.</summary>
		public double MaxSize = 0.2;

		/// <summary>The value the largest marker stands for; NaN takes the data's largest.</summary>
		public double MaxValue = double.NaN;

		/// <summary>The value the smallest marker stands for; NaN takes the data's smallest.</summary>
		public double MinValue = double.NaN;
	}
}
