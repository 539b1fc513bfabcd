using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// One coordinate of a cubic Bezier curve with control values p0..p3: its value at a parameter t in [0, 1],
	/// and the parameters at which it takes a given value.
	/// </summary>
	internal sealed class CurveGeometry
	{
		const double Epsilon = 1e-12;

		/// <summary>The value of the curve at t.</summary>
		public double cubicAt(double p0, double p1, double p2, double p3, double t)
		{
			double u = 1 - t;
			return u * u * u * p0 + 3 * u * u * t * p1 + 3 * u * t * t * p2 + t * t * t * p3;
		}

		/// <summary>Adds to <paramref name="roots"/> each t in [0, 1] at which the curve takes <paramref name="value"/>; returns how many.</summary>
		public int cubicRootAt(double p0, double p1, double p2, double p3, double value, List<double> roots)
		{
			// The curve as a t^3 + b t^2 + c t + d = 0.
			double a = -p0 + 3 * p1 - 3 * p2 + p3;
			double b = 3 * p0 - 6 * p1 + 3 * p2;
			double c = -3 * p0 + 3 * p1;
			double d = p0 - value;
			int count = 0;
			foreach (var t in Solve(a, b, c, d))
			{
				if (t >= -Epsilon && t <= 1 + Epsilon)
				{
					roots.Add(Math.Min(1, Math.Max(0, t)));
					count++;
				}
			}
			return count;
		}

		static IEnumerable<double> Solve(double a, double b, double c, double d)
		{
			if (Math.Abs(a) < Epsilon)
			{
				if (Math.Abs(b) < Epsilon)
				{
					if (Math.Abs(c) >= Epsilon)
						yield return -d / c;
					yield break;
				}
				double discriminant = c * c - 4 * b * d;
				if (Math.Abs(discriminant) < Epsilon)
					yield return -c / (2 * b);
				else if (discriminant > 0)
				{
					double root = Math.Sqrt(discriminant);
					yield return (-c + root) / (2 * b);
					yield return (-c - root) / (2 * b);
				}
				yield break;
			}
			// Depressed cubic t = x - b / 3a: x^3 + p x + q = 0.
			double shift = b / (3 * a);
			double p = (3 * a * c - b * b) / (3 * a * a);
			double q = (2 * b * b * b - 9 * a * b * c + 27 * a * a * d) / (27 * a * a * a);
			double disc = q * q / 4 + p * p * p / 27;
			if (Math.Abs(disc) < Epsilon)
			{
				double u = Cbrt(-q / 2);
				yield return 2 * u - shift;
				if (Math.Abs(u) >= Epsilon)
					yield return -u - shift;
			}
			else if (disc > 0)
			{
				double root = Math.Sqrt(disc);
				yield return Cbrt(-q / 2 + root) + Cbrt(-q / 2 - root) - shift;
			}
			else
			{
				double r = Math.Sqrt(-p / 3);
				double phi = Math.Acos(Math.Max(-1, Math.Min(1, -q / (2 * r * r * r))));
				for (int k = 0; k < 3; k++)
					yield return 2 * r * Math.Cos((phi - 2 * Math.PI * k) / 3) - shift;
			}
		}

		static double Cbrt(double x) => x < 0 ? -Math.Pow(-x, 1.0 / 3) : Math.Pow(x, 1.0 / 3);
	}
}
