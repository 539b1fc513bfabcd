/*
 * Defines the linear and radial gradient colors used by chart legends. Both constructors reject a
 * stop list whose count is at or below a loader constant, or whose offsets ever decrease, by
 * throwing ChartTypeException with the list attached. LinearGradient is built from explicit
 * coordinates, from an angle through GradientMath._degree2position, or as a copy with new stops.
 * RadialGradient may append a closing stop to the list it is given. Each equalsWith compares the
 * geometry first and then the stop lists.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class LinearGradient : ILinearGradient, IColor, IValueEquatable<IColor>
	{
		private ColorType _type;
		
		private double _degree;
		
		private GradientUnits _gradientUnits;
		
		private double _x1;
		
		private double _y1;
		
		private double _x2;
		
		private double _y2;
		
		private List<IColorStop> _colorStops;
		
		/// <summary>
		/// The angle a is kept as degree, and the units come from casting the loader's index-0 int.
		/// </summary>
		public static ILinearGradient _fromDegree(double a, List<IColorStop> b)
		{
			List<double> position = GradientMath._degree2position(a);
			
			return new LinearGradient((GradientUnits)ChartDataLoader.GetIntValue(0), ArrayExtensions.Get(position, ChartDataLoader.GetIntValue(0)), ArrayExtensions.Get(position, ChartDataLoader.GetIntValue(1)), ArrayExtensions.Get(position, ChartDataLoader.GetIntValue(3)), ArrayExtensions.Get(position, ChartDataLoader.GetIntValue(14)), b, a);
		}
		
		
		/// <summary>
		/// Geometry, units and degree are copied; the new stop list goes through the same
		/// constructor validation.
		/// </summary>
		public static LinearGradient _cloneWithColorStops(LinearGradient a, List<IColorStop> b)
		{
			return new LinearGradient(a.gradientUnits, a.X1, a.Y1, a.X2, a.Y2, b, a.degree);
		}

		
		/// <summary>
		/// When no angle is passed, degree is NaN (0.0/0.0). The caller's list is stored as it is,
		/// not copied.
		/// </summary>
		public LinearGradient
		(GradientUnits a, double b, double c, double d, double e, List<IColorStop> f, double g = 0.0 / 0.0)
		{
			gradientUnits = a;
			X1 = b;
			Y1 = c;
			X2 = d;
			Y2 = e;
			degree = g;
			
			int count = f.Count;
			if (count <= ChartDataLoader.GetIntValue(0))
			{
				throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(27), new object[] { f });
			}
			
			double previousStop = ArrayExtensions.Get(f, ChartDataLoader.GetIntValue(0)).Stop;
			// Each offset is compared with the one before it, so equal neighbours pass; for
			// example 0.2, 0.2, 0.5 is accepted and 0.5, 0.3 throws.
			for (int index = ChartDataLoader.GetIntValue(1); index < count; index += ChartDataLoader.GetIntValue(1))
			{
				double currentStop = ArrayExtensions.Get(f, index).Stop;
				if (previousStop > currentStop)
				{
					throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(27), new object[] { f });
				}
				
				previousStop = currentStop;
			}
			
			// Assigned only after validation, so a rejected list is never stored.
			colorStops = f;
		}

		public ColorType ColorType
		{
			get { return _type; }
		}
		
		public double degree
		{
			get { return _degree; }
			private set { _degree = value; }
		}
		
		public GradientUnits gradientUnits
		{
			get { return _gradientUnits; }
			
			private set { _gradientUnits = value; }
		}
		
		public double X1
		{
			get { return _x1; }
			
			private set { _x1 = value; }
		}
		
		public double Y1
		{
			get { return _y1; }
			
			private set { _y1 = value; }
		}
		
		public double X2
		{
			get { return _x2; }
			
			private set { _x2 = value; }
		}
		
		public double Y2
		{
			get { return _y2; }
			
			private set { _y2 = value; }
		}
		
		public List<IColorStop> colorStops
		{
			get { return _colorStops; }
			
			private set { _colorStops = value; }
		}
		
		
		/// <summary>
		/// Checks run in this order: null, same reference, type, units, the four coordinates, then
		/// the stops. degree is not compared, so two gradients made from different angles with the
		/// same coordinates count as equal.
		/// </summary>
		public bool equalsWith(IColor a)
		{
			if (a == null) return ChartDataLoader.GetIntValue(0) != 0;
			if ((object)this == (object)a) return ChartDataLoader.GetIntValue(1) != 0;

			LinearGradient other = a as LinearGradient;
			if (other != null)
			{
				if (gradientUnits == other.gradientUnits)
				{
					if (NullableNumberEqualityComparer._numberEqualityComparer._equalsWith(new double?(X1), new double?(other.X1)))
					{
						if (NullableNumberEqualityComparer._numberEqualityComparer._equalsWith(new double?(Y1), new double?(other.Y1)))
						{
							if (NullableNumberEqualityComparer._numberEqualityComparer._equalsWith(new double?(X2), new double?(other.X2)))
							{
								if (NullableNumberEqualityComparer._numberEqualityComparer._equalsWith(new double?(Y2), new double?(other.Y2)))
								{
									return ColorStopComparer._colorStopArrayEqualityComparer._equalsWith(colorStops, other.colorStops);
								}
							}
						}
					}
				}

				// Reached when any field comparison fails for another LinearGradient.
				return ChartDataLoader.GetIntValue(0) != 0;
			}

			return ChartDataLoader.GetIntValue(0) != 0;
		}
	}
	
	internal class RadialGradient : IRadialGradient, IColor, IValueEquatable<IColor>
	{
		
		private ColorType _type;
		
		private IPoint _center;
		
		private double _radius;
		
		private IPoint _focus;
		
		private double _focusRadius;
		
		private List<IColorStop> _colorStops;

		
		/// <summary>
		/// ColorType is set from the loader's index-1 int. The stops are validated the same way as
		/// in LinearGradient.
		/// </summary>
		public RadialGradient
		(IPoint a, double b, IPoint c, double d, List<IColorStop> e)
		{
			ColorType = (ColorType)ChartDataLoader.GetIntValue(1);
			center = a;
			radius = b;
			focus = c;
			focusRadius = d;
			
			int count = e.Count;
			if (count <= ChartDataLoader.GetIntValue(0))
			{
				throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(27), new object[] { e });
			}
			
			double previousStop = ArrayExtensions.Get(e, ChartDataLoader.GetIntValue(0)).Stop;
			for (int index = ChartDataLoader.GetIntValue(1); index < count; index += ChartDataLoader.GetIntValue(1))
			{
				double currentStop = ArrayExtensions.Get(e, index).Stop;
				if (previousStop > currentStop)
				{
					throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(27), new object[] { e });
				}
				
				previousStop = currentStop;
			}
			
			colorStops = e;
			// If both radii equal the index-0 double and the last stop is not transparent, a
			// closing stop is pushed at the index-1 offset. It goes onto the caller's own list, so
			// that list grows too.
			if (b == ChartDataLoader.GetDoubleValue(0) && d == ChartDataLoader.GetDoubleValue(0) && !ColorConverter2._isStringColorTransparent(ArrayExtensions.Get(e, e.Count - ChartDataLoader.GetIntValue(1)).color))
			{
				ColorStop closingStop = new ColorStop(TextResources.DecodeText("", 57805), ChartDataLoader.GetDoubleValue(1));
				ArrayExtensions.Push(colorStops, new IColorStop[] { closingStop });
			}
		}
		
		public ColorType ColorType
		{
			get { return _type; }
			private set { _type = value; }
		}
		
		public IPoint center
		{
			get { return _center; }
			
			private set { _center = value; }
		}
		
		public double radius
		{
			get { return _radius; }
			
			private set { _radius = value; }
		}
		
		public IPoint focus
		{
			get { return _focus; }
			
			private set { _focus = value; }
		}
		
		public double focusRadius
		{
			get { return _focusRadius; }
			
			private set { _focusRadius = value; }
		}
		
		public List<IColorStop> colorStops
		{
			get { return _colorStops; }
			
			private set { _colorStops = value; }
		}

		
		/// <summary>
		/// Center and focus use their own equalsWith. ColorType is not compared.
		/// </summary>
		public bool equalsWith(IColor a)
		{
			if (a == null) return ChartDataLoader.GetIntValue(0) != 0;
			if ((object)this == (object)a) return ChartDataLoader.GetIntValue(1) != 0;

			RadialGradient other = a as RadialGradient;
			if (other != null)
			{
				if (center.equalsWith(other.center))
				{
					if (focus.equalsWith(other.focus))
					{
						// Radii use exact == rather than the number comparer used for
						// LinearGradient coordinates, so NaN radii never match.
						if (radius == other.radius && focusRadius == other.focusRadius)
						{
							return ColorStopComparer._colorStopArrayEqualityComparer._equalsWith(colorStops, other.colorStops);
						}
					}
				}
			}

			return ChartDataLoader.GetIntValue(0) != 0;
		}
	}
}
