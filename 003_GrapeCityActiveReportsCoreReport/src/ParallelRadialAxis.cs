/*
 * Holds the helpers behind the parallel radial axis. A validator normalises color strings, and a
 * cloner and an equality comparer handle background styles. A builder creates the axis definition
 * only for parallel radial coordinate plots. The label view is passive: layout in
 * DefaultAxisRenderer writes its location, rotation center and degree through its setters, and
 * RenderContent later reads them to draw the title rotated about that center.
 */
using System;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ColorValidator : ValidatorBase<string>
	{
		private bool _allowEmpty;

		private bool _reportNull;

		public ColorValidator(bool strictMode, bool allowEmpty = true, bool reportNull = false)
			: base(strictMode)
		{
			_allowEmpty = allowEmpty;
			_reportNull = reportNull;
		}

		/// <summary>
		/// Returns the normalised color, or null on any failure. An empty string is accepted
		/// silently as null when _allowEmpty is set and is reported otherwise. A null value is
		/// reported only when _reportNull is set, and an unconvertible string is always reported.
		/// </summary>
		public override string validate(string value, string path, object owner)
		{
			if (value != null)
			{
				if (value.Length == 0)
				{
					if (_allowEmpty)
					{
						return null;
					}

					ReportErrors(value, path, owner, ErrorCode.InvalidColor, Array.Empty<object>());
					return null;
				}

				string color = ChartOptionConverter._toStringColorFromString(value);

				if (color != null)
				{
					return color;
				}

				ReportErrors(value, path, owner, ErrorCode.InvalidColor, Array.Empty<object>());
				return null;
			}

			if (_reportNull)
			{
				ReportErrors(value, path, owner, ErrorCode.InvalidColor, Array.Empty<object>());
			}

			return null;
		}
	}

	internal class StyleOptionCloner : ICloneFactory<BackgroundStyle>
	{
		public static readonly StyleOptionCloner _styleOptionCloneMaker = new StyleOptionCloner();

		public BackgroundStyle _cloneOf(BackgroundStyle value)
		{
			// The copy keeps the source's strict mode when the source implements IStrictModeOption
			// and passes null otherwise. Fill and stroke go through the color option cloner, and
			// null stays null.
			var r = new StyleOption(default(JsonElement?), (value as IStrictModeOption)?._strictMode);
			r._setOption(value.option());
			r._setFillOpacity(value.fillOpacity);
			r._setStrokeOpacity(value.strokeOpacity);
			r._setStroke(value.stroke != null ? ColorOptionCloner._colorOptionCloneMarker._cloneOf(value.stroke) : null);
			r._setStrokeWidth(value.strokeWidth);
			r._setStrokeDasharray(value.strokeDasharray);
			r._setFill(value.fill != null ? ColorOptionCloner._colorOptionCloneMarker._cloneOf(value.fill) : null);
			return r;
		}
	}

	internal class StyleOptionComparers : IValueEquality<BackgroundStyle>
	{
		public static readonly StyleOptionComparers _defaultEqualityComparer = new StyleOptionComparers();

		/// <summary>
		/// Only fill, stroke, dash array and stroke width are compared, so styles that differ only
		/// in opacity or option compare equal. The same reference is equal, and exactly one null is
		/// unequal.
		/// </summary>
		public bool _equalsWith(BackgroundStyle x, BackgroundStyle y)
		{
			if (object.ReferenceEquals(x, y))
				return true;

			if (x is null || y is null)
				return false;

			var comparer = ColorOptionEqualityComparer._colorOptionEqualityComparer;

			if (comparer._equalsWith(x.fill, y.fill) == false)
				return false;

			if (comparer._equalsWith(x.stroke, y.stroke) == false)
				return false;

			if (OrdinalStringComparer._stringEqualityComparer._equalsWith(x.strokeDasharray, y.strokeDasharray) == false)
				return false;

			if (NullableNumberEqualityComparer._numberEqualityComparer._equalsWith(x.strokeWidth, y.strokeWidth) == false)
				return false;

			return true;
		}
	}

	internal class ParallelRadialAxisDefinitionBuilder : IAxisDefinitionBuilder, IInterfaceQuery, IPlugin
	{
		public ParallelRadialAxisDefinitionBuilder()
		{
			Name = "";
			priority = 6;
			Type = "";
		}

		internal static readonly ParallelRadialAxisDefinitionBuilder _defaultParallelRadialAxisDefinitionBuilder = new ParallelRadialAxisDefinitionBuilder();

		public string Name { get; private set; }

		public string Type { get; private set; }

		public double priority { get; private set; }

		public IInterfaceQuery queryInterface(string name)
		{
			if (name == "IAxisDefinitionBuilder2" || name == "")
			{
				return this;
			}

			return null;
		}

		public IAxisDefinition _buildAxisDefinition(ICoordinateSystemDefinition coordinateSystem, IPlotDefinition2 plotDefinition, IAxis2 axisOption, IPluginConfig pluginConfig)
		{
			// A definition is built only for plots on the parallelRadialCoordinate system that
			// also implement IPlotDataModel; every other plot gets null.
			if (plotDefinition._getCoordinateSystemType() == "parallelRadialCoordinate")
			{
				if (plotDefinition is IPlotDataModel)
				{
					return new ParallelRadialAxisDefinition(coordinateSystem, axisOption, Orientation.Horizontal, null);
				}
			}

			return null;
		}
	}

	internal class ParallelRadialAxisViewBuilder : IAxisViewBuilder, IInterfaceQuery
	{
		public IInterfaceQuery queryInterface(string name)
		{
			if (name == "IAxisViewBuilder")
			{
				return this;
			}

			return null;
		}

		public IAxisView buildAxisView(ICoordinateSystemView parentView, IAxisDefinition axisDefinition)
		{
			return null;
		}
	}

	internal class ParallelRadialAxisLabelView : AxisTick, IPolarLocationView, IAxisTickInfo, IView, IInterfaceQuery
	{
		public ParallelRadialAxisLabelView(ParallelAxisBase owner, string text, double tick)
			: base(owner, text, tick)
		{
			_degree = 0;
		}

		public IPoint _getLocation()
		{
			return _location;
		}

		public void _setLocation(IPoint value)
		{
			_location = value;
		}

		public IPoint _getCenter()
		{
			return _center;
		}

		public void _setCenter(IPoint value)
		{
			_center = value;
		}

		public double _getDegree()
		{
			return _degree;
		}

		public void _setDegree(double value)
		{
			_degree = value;
		}

		private IPoint _location;

		private IPoint _center;

		private double _degree;

		/// <summary>
		/// Draws only when labels are Outside and layout supplied a location, so ticks that had no
		/// scaled position are skipped.
		/// </summary>
		protected override void RenderContent(IRenderSurface renderStream, IRenderState context)
		{
			var axisOption = Owner2()._option();
			var location = _getLocation();

			if (axisOption.labels == AxisPosition.Outside && location != null)
			{
				renderStream.beginTransform();

				{
					{
						var labelStyle = axisOption.labelStyle;

						ChartOptionConverter._applyTextStyleOption(renderStream, labelStyle);
					}

					renderStream.drawSingleLineString(_title(), location.X, location.Y, null, _buildRotateMatrix());
				}

				renderStream.restoreTransform();
			}

			IMatrix _buildRotateMatrix()
			{
				// Rotates about the center stored during layout, by the stored degree converted to
				// radians.
				return PointTransforms._buildRotateMatrix(MathHelpers._degreeToRadian(_getDegree()), _getCenter());
			}
		}
	}
}
