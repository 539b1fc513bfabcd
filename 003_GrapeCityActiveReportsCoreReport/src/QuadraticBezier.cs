/*
 * Holds three scalar control values fixed at construction, and Lerp hands them to
 * Interpolation._quadBezier together with the ratio.
 */
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class QuadraticBezier : IInterpolator2
	{
		private double _controlPoint1;
		private double _controlPoint2;
		private double _controlPoint3;

		public double ControlPoint1
		{
			get
			{
				return _controlPoint1;
			}
			private set
			{
				_controlPoint1 = value;
			}
		}

		public double ControlPoint2
		{
			get
			{
				return _controlPoint2;
			}
			private set
			{
				_controlPoint2 = value;
			}
		}

		public double ControlPoint3
		{
			get
			{
				return _controlPoint3;
			}
			private set
			{
				_controlPoint3 = value;
			}
		}

		public QuadraticBezier(double p1, double p2, double p3)
		{
			this.ControlPoint1 = p1;
			this.ControlPoint2 = p2;
			this.ControlPoint3 = p3;
		}

		/// <summary>
		/// The result depends only on the three stored values and the given ratio.
		/// </summary>
		public double Lerp(double ratio)
		{
			return Interpolation._quadBezier(ControlPoint1, ControlPoint2, ControlPoint3, ratio);
		}
	}
}
