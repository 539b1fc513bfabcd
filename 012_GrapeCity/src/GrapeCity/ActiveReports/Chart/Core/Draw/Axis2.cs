namespace GrapeCity.ActiveReports.Chart.Core.Draw
{
	/// <summary>
	/// An axis as series renderers use it: the shown value range and its length in pixels.
	/// </summary>
	internal sealed class Axis2
	{
		public Axis2(double minimum, double maximum, float length)
		{
			fiw = minimum;
			fix = maximum;
			fju = length;
		}

		/// <summary>The smallest value shown (for an index axis, the first index).</summary>
		public double fiw;

		/// <summary>The largest value shown (for an index axis, the end of the indexes).</summary>
		public double fix;

		/// <summary>The length of the axis in pixels.</summary>
		public float fju;

		/// <summary>The distance of a value from the axis' start, in pixels.</summary>
		public float civ(double value)
		{
			return fix == fiw ? 0f : (float)((value - fiw) / (fix - fiw) * fju);
		}
	}
}
