namespace GrapeCity.ActiveReports.Chart.Core.Draw
{
	/// <summary>
	/// An axis as series renderers use it: the shown value range and its length in pixels.
	/// </summary>
	internal sealed class Axis2
	{
		public Axis2(double minimum, double maximum, float length)
		{
			Minimum = minimum;
			Maximum = maximum;
			Length = length;
		}

		/// <summary>The smallest value shown (for an index axis, the first index).</summary>
		public double Minimum;

		/// <summary>The largest value shown (for an index axis, the end of the indexes).</summary>
		public double Maximum;

		/// <summary>The length of the axis in pixels.</summary>
		public float Length;

		/// <summary>The distance of a value from the axis' start, in pixels.</summary>
		public float ToPixels(double value)
		{
			return Maximum == Minimum ? 0f : (float)((value - Minimum) / (Maximum - Minimum) * Length);
		}
	}
}
