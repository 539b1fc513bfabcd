/*
 * Converts between gradient angles and the four-value start/end coordinate lists of linear
 * gradients, and rescales color stops for radial gradients. _degree2position normalises the angle,
 * splits it into a turn count and a quadrant, gets a non-negative component pair from
 * _getCalcPosDef, and arranges it into x1, y1, x2, y2. _position2degree reads such a list back
 * into an angle by comparing its two points. _calcColorStopWithRadius stands apart from the angle
 * code and returns a fresh stop list.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	
	internal class GradientMath
	{
		
		/// <summary>
		/// Each stop keeps its color and gets offset ratio + stop * (k - ratio), where k is the
		/// loader's index-1 double and ratio is b / c. When c equals the index-0 double, that
		/// constant is used as the ratio instead of dividing.
		/// </summary>
		public static List<IColorStop> _calcColorStopWithRadius(List<IColorStop> a, double b, double c)
		{
			double ratio = c != ChartDataLoader.GetDoubleValue(0) ? b / c : ChartDataLoader.GetDoubleValue(0);
			
			List<IColorStop> result = new List<IColorStop>();
			{
				foreach (IColorStop stop in a)
				{
					// A new ColorStop is built for every entry, so the input list and its stops
					// are not modified here.
					ArrayExtensions.Push(result, new IColorStop[] { new ColorStop(stop.color, ratio + stop.Stop * (ChartDataLoader.GetDoubleValue(1) - ratio)) });
				}
			}
			
			return result;
		}

		
		public static List<double> _degree2position(double a)
		{
			// In C# the remainder keeps the dividend's sign, so a % K lies between -K and zero and
			// adding K lifts it. A negative exact multiple of K ends up at K itself, not at zero.
			if (a < ChartDataLoader.GetDoubleValue(0))
			{
				a = ChartDataLoader.GetDoubleValue(19) + a % ChartDataLoader.GetDoubleValue(19);
			}
			
			// The number of whole spans in the angle; only its remainder test below is used, to
			// decide whether start and end are swapped.
			double turn = Math.Floor(a / ChartDataLoader.GetDoubleValue(20));
			// The position inside the current span picks one of the branches below, each
			// reflecting the angle into the range _getCalcPosDef expects.
			double quadrant = Math.Floor(a % ChartDataLoader.GetDoubleValue(20) / ChartDataLoader.GetDoubleValue(22));
			if (quadrant == ChartDataLoader.GetDoubleValue(28))
			{
				// _getCalcPosDef returns absolute values, so each branch restores signs itself and
				// places px and py into the start and end coordinates.
				List<double> position = _getCalcPosDef(ChartDataLoader.GetDoubleValue(20) - a);
				double px = ArrayExtensions.Get(position, ChartDataLoader.GetIntValue(0));
				double py = ArrayExtensions.Get(position, ChartDataLoader.GetIntValue(1));
				double first = px;
				double second = -py;
				double third = ChartDataLoader.GetDoubleValue(1) - px;
				double fourth = ChartDataLoader.GetDoubleValue(1) + py;
				// The same four values are returned either way; the turn test only swaps the start
				// pair with the end pair.
				if (turn % ChartDataLoader.GetDoubleValue(16) == ChartDataLoader.GetDoubleValue(0))
				{
					return new List<double> { first, second, third, fourth };
				}
				
				return new List<double> { third, fourth, first, second };
			}
			
			if (quadrant == ChartDataLoader.GetDoubleValue(16))
			{
				List<double> position = _getCalcPosDef(a - ChartDataLoader.GetDoubleValue(18));
				double px = ArrayExtensions.Get(position, ChartDataLoader.GetIntValue(0));
				double py = ArrayExtensions.Get(position, ChartDataLoader.GetIntValue(1));
				double first = -py;
				double second = px;
				double third = ChartDataLoader.GetDoubleValue(1) + py;
				double fourth = ChartDataLoader.GetDoubleValue(1) - px;
				if (turn % ChartDataLoader.GetDoubleValue(16) == ChartDataLoader.GetDoubleValue(0))
				{
					return new List<double> { first, second, third, fourth };
				}
				
				return new List<double> { third, fourth, first, second };
			}
			
			if (quadrant == ChartDataLoader.GetDoubleValue(1))
			{
				List<double> position = _getCalcPosDef(ChartDataLoader.GetDoubleValue(18) - a);
				double px = ArrayExtensions.Get(position, ChartDataLoader.GetIntValue(0));
				double py = ArrayExtensions.Get(position, ChartDataLoader.GetIntValue(1));
				double first = -py;
				double second = ChartDataLoader.GetDoubleValue(1) - px;
				double third = ChartDataLoader.GetDoubleValue(1) + py;
				double fourth = px;
				if (turn % ChartDataLoader.GetDoubleValue(16) == ChartDataLoader.GetDoubleValue(0))
				{
					return new List<double> { first, second, third, fourth };
				}
				
				return new List<double> { third, fourth, first, second };
			}
			
			// Any quadrant value not matched above uses the angle unchanged.
			List<double> defaultPosition = _getCalcPosDef(a);
			double x = ArrayExtensions.Get(defaultPosition, ChartDataLoader.GetIntValue(0)), y = ArrayExtensions.Get(defaultPosition, ChartDataLoader.GetIntValue(1)), startX = x, startY = ChartDataLoader.GetDoubleValue(1) + y,
				endX = ChartDataLoader.GetDoubleValue(1) - x, endY = -y;
			// The test is written with != here, unlike the branches above, but the effect is the
			// same: the swapped order goes with the other remainder.
			if (turn % ChartDataLoader.GetDoubleValue(16) != ChartDataLoader.GetDoubleValue(0))
			{
				return new List<double> { endX, endY, startX, startY };
			}
			
			return new List<double> { startX, startY, endX, endY };
		}
		
		
		/// <summary>
		/// Computes a length from the loader's index-29 double times the square root of the index-3
		/// int times a cosine of the shifted angle. It returns the absolute x and y components of
		/// that length at angle a, so both values are never negative.
		/// </summary>
		private static List<double> _getCalcPosDef(double a)
		{
			var length = ChartDataLoader.GetDoubleValue(29) * Math.Sqrt(ChartDataLoader.GetIntValue(3)) * Math.Cos(((a + ChartDataLoader.GetDoubleValue(22)) / ChartDataLoader.GetDoubleValue(20)) * Math.PI);
			return new List<double> { Math.Abs(length * Math.Cos(a / ChartDataLoader.GetDoubleValue(20) * Math.PI)), Math.Abs(length * Math.Sin(a / ChartDataLoader.GetDoubleValue(20) * Math.PI)) };
		}

		
		/// <summary>
		/// Reads the points at the same indices _fromDegree uses. x1 and y1 only choose the branch;
		/// every arctangent uses x2 and y2, measured against the index-29 double.
		/// </summary>
		public static double _position2degree(List<double> a)
		{
			double x1 = ArrayExtensions.Get(a, ChartDataLoader.GetIntValue(0));
			double y1 = ArrayExtensions.Get(a, ChartDataLoader.GetIntValue(1));
			double x2 = ArrayExtensions.Get(a, ChartDataLoader.GetIntValue(3));
			double y2 = ArrayExtensions.Get(a, ChartDataLoader.GetIntValue(14));
			// The pixel-round comparer makes coordinates that round to the same pixel count as
			// equal, so near-vertical and near-horizontal lines take the fixed-angle returns.
			IValueEquality<double?> comparer = PixelRoundComparer._numberPixelRoundEqualityComparer;
			
			if (comparer._equalsWith(new double?(x1), new double?(x2)))
			{
				// For a vertical line, the relative height of the two points picks one of two
				// fixed int constants.
				return y1 > y2 ? ChartDataLoader.GetIntValue(0) : ChartDataLoader.GetIntValue(78);
			}
			
			if (x1 < x2)
			{
				if (comparer._equalsWith(new double?(y1), new double?(y2)))
				{
					return ChartDataLoader.GetDoubleValue(18);
				}
				
				if (y1 > y2)
				{
					// Math.Atan yields radians; MathHelpers._radianToDegree converts them before
					// any constant offset is added.
					return MathHelpers._radianToDegree(Math.Atan((x2 - ChartDataLoader.GetDoubleValue(29)) / (ChartDataLoader.GetDoubleValue(29) - y2)));
				}
				
				return MathHelpers._radianToDegree(Math.Atan((y2 - ChartDataLoader.GetDoubleValue(29)) / (x2 - ChartDataLoader.GetDoubleValue(29)))) + ChartDataLoader.GetDoubleValue(18);
			}
			
			if (comparer._equalsWith(new double?(y1), new double?(y2)))
			{
				return ChartDataLoader.GetDoubleValue(17);
			}
			
			if (y1 < y2)
			{
				return MathHelpers._radianToDegree(Math.Atan((ChartDataLoader.GetDoubleValue(29) - x2) / (y2 - ChartDataLoader.GetDoubleValue(29)))) + ChartDataLoader.GetDoubleValue(20);
			}
			
			return MathHelpers._radianToDegree(Math.Atan((ChartDataLoader.GetDoubleValue(29) - y2) / (ChartDataLoader.GetDoubleValue(29) - x2))) + ChartDataLoader.GetDoubleValue(17);
		}
	}
}
