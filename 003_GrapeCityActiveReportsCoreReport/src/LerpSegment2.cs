/*
 * Holds a fixed pair of endpoints, set once in the constructor, and implements IInterpolator2 by
 * interpolating between them for a parameter t.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	// 使用两个点表示的一个区间
	// lerp（p1，p2，0）=p1
	// lerp（p1，p2，1）=p2
	internal class LerpSegment2 : IInterpolator2
	{
		private double _p1;
		private double _p2;
		public double p1
		{
			get
			{ return _p1; }
			private set
			{ _p1 = value; }
		}
		public double p2
		{
			get
			{ return _p2; }
			private set
			{ _p2 = value; }
		}
		public LerpSegment2(double p1, double p2)
		{
			this.p1 = p1;
			this.p2 = p2;
		}
		public double Lerp(double t)
		{
			// Passes t straight through with no clamping to the 0 to 1 range.
			return Interpolation._linear(p1, p2, t);
		}
	}
}
