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
			fqh = type;
			if (from != null)
			{
				fph = from.fph;
				fpi = from.fpi;
				fqi = from.fqi;
				fqj = from.fqj;
				fqk = from.fqk;
			}
		}

		/// <summary>The shape.</summary>
		public MarkerStyles.MarkerType fqh;

		/// <summary>The outline.</summary>
		public Line fph;

		/// <summary>The fill.</summary>
		public FillElement fpi = new FillElement(new Backdrop(System.Drawing.Color.Gray));

		/// <summary>The largest marker, as a fraction of the shorter axis.</summary>
		public double fqi = 0.2;

		/// <summary>The value the largest marker stands for; NaN takes the data's largest.</summary>
		public double fqj = double.NaN;

		/// <summary>The value the smallest marker stands for; NaN takes the data's smallest.</summary>
		public double fqk = double.NaN;
	}
}
