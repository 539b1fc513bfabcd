/*
 * Draws one sankey node as a ring segment on a radial sankey plot, and answers hit tests, tooltips
 * and layout queries for it. The stored location gives the segment's middle angle, the width in
 * radians gives its angular span, and the height gives how far it reaches inward from the
 * coordinate system's radius. Each setter stores its value and calls ResetAdornerLocations, so
 * BuildAdornerLocations runs again from the new geometry. The center and radius come from the
 * owner plot's coordinate system view, so the owner must be an ISankeyRadialPlotView. The node's
 * weight is the sum of its incoming and outgoing flow weights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Describes a sankey node in the radial sankey chart.
	/// </summary>
	internal class SankeyRadialNode :
		SankeyNodeView,
		ISankeyRadialNodeView, ISankeyNodeView, IView,
		IInterfaceQuery, IHoverable, IAdornedView,
		ISelectable, IConditionalFormattingHost
	{
		#region init
		/// <summary>
		/// Middle of the node in polar coordinates. It stays null until _setLocation is called, and
		/// RenderContent draws nothing while it is null.
		/// </summary>
		private IPolarCoordinate _location;

		/// <summary>
		/// The width is the angular span centered on _location's radian. The height is the radial
		/// thickness, measured inward from the coordinate system radius.
		/// </summary>
		private double _widthInRadian, _heightInRadius;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes an instance of the <see cref="SankeyRadialNode"/> class.
		/// </summary>
		public SankeyRadialNode(
			ISankeyRadialPlotView plotView,
			AggregateValue value,
			INodeStyleBuilder nodeStyleBuilder = null)
			: base(plotView, value, nodeStyleBuilder)
		{
			// Both flow lists start empty. A node with no flows therefore has weight 0, and its
			// default tooltip has only the two headers.
			_incomes = new List<ISankeyRadialFlowView>();
			_outcomes = new List<ISankeyRadialFlowView>();
			_heightInRadius = 0;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the list of incomes.
		/// </summary>
		public List<ISankeyRadialFlowView> _incomes { get; private set; }

		/// <summary>
		/// Gets the list of outcomes.
		/// </summary>
		public List<ISankeyRadialFlowView> _outcomes { get; private set; }
		#endregion

		#region Methods
		/// <inheritdoc/>
		protected override void RenderContent(IRenderSurface surface, IRenderState state)
		{
			if(_location == null)
			{
				return;
			}

			var coordinateSystemView = _sankeyPlotView()._getSankeyRadialCoordinateSystemView();
			var center = coordinateSystemView._getCenter();
			if(center == null)
			{
				return;
			}

			// Both early returns come before beginTransform, so every path that begins a transform
			// reaches restoreTransform at the end of the method.
			surface.beginTransform();

			IStyle2 style = BuildCombinedStyle(_nodeStyleBuilder, this, state);
			StyleBuilder._applyStyle(surface, style);

			// Drawing uses the angle as adjusted by the coordinate system view, as _shape does.
			// The hit test and the layout box use the raw _location radian.
			var location = coordinateSystemView._adjustPolarCoordinateRadian(_location);
			double outerRadius = coordinateSystemView._getRadius();
			// Example: radius 100 and height 10 give an inner radius of 90. A location radian of
			// 1.0 and a width of 0.4 give a start of 0.8 and a wedge of 0.4, so the segment covers
			// 0.8 to 1.2.
			double innerRadius = outerRadius - _heightInRadius;
			double startRadian = location._radian - _widthInRadian / 2;
			double wedgeRadian = _widthInRadian;

			SankeyNodeConfig nodeOption = _sankeyPlotView()._getSankeyRadialPlotDefinition()._getSankeyPlotConfigOption().node;
			// Without a node config the border radius is null and passed on as is.
			ICornerRadius borderRadius = nodeOption != null ? nodeOption.borderRadius : null;

			IPath path = ChartShapeBuilder._buildDonutSegmentWithBorderRadius(
				center.X,
				center.Y,
				outerRadius,
				innerRadius,
				startRadian,
				wedgeRadian,
				borderRadius);
			// When the rounded-segment builder returns no path, a plain donut segment with the
			// same geometry is drawn instead.
			if(path != null)
			{
				surface.drawPath(path, default(PathFillType), default(LineCap), default(LineJoin), null, null);
			}
			else
			{
				surface.drawDonut(center.X, center.Y, outerRadius, innerRadius, startRadian, wedgeRadian, null, null);
			}

			surface.restoreTransform();
		}

		/// <summary>
		/// Gets the location of node.
		/// </summary>
		public IPolarCoordinate _getLocation()
		{
			return this._location;
		}

		/// <summary>
		/// Sets the location of node.
		/// </summary>
		public void _setLocation(IPolarCoordinate value)
		{
			this._location = value;
			this.ResetAdornerLocations();
		}

		/// <summary>
		/// Gets the width of node.
		/// </summary>
		public double _getWidthInRadian()
		{
			return this._widthInRadian;
		}

		/// <summary>
		/// Sets the width of node.
		/// </summary>
		public void _setWidthInRadian(double shift)
		{
			this._widthInRadian = shift;
			this.ResetAdornerLocations();
		}

		/// <summary>
		/// Gets the height of node.
		/// </summary>
		public double _getHeightInRadius()
		{
			return this._heightInRadius;
		}

		/// <summary>
		/// Sets the height of node.
		/// </summary>
		public void _setHeightInRadius(double shift)
		{
			this._heightInRadius = shift;
			this.ResetAdornerLocations();
		}

		/// <summary>
		/// Gets the radial sankey plot view.
		/// </summary>
		public ISankeyRadialPlotView _sankeyPlotView()
		{
			return Owner as ISankeyRadialPlotView;
		}

		/// <summary>
		/// Gets the layout's shape.
		/// </summary>
		public RotatedShape _getLayoutShape()
		{
			// Builds the axis-aligned box around the segment's four corner points: outer start,
			// outer end, inner start and inner end. The box has rotation 0, and its center is the
			// midpoint of the extremes.
			var coordinateSystemView = _sankeyPlotView()._getSankeyRadialCoordinateSystemView();
			var points = new List<IPoint>();

			double? maxX = null, minX = null,
				maxY = null, minY = null;

			double radius = coordinateSystemView._getRadius();

			var pt0 = new PolarCoordinate(
				radius,
				_location._radian - this._widthInRadian / 2);
			var pt1 = new PolarCoordinate(
				radius,
				_location._radian + this._widthInRadian / 2);
			var pt2 = new PolarCoordinate(
				radius - this._heightInRadius,
				_location._radian - this._widthInRadian / 2);
			var pt3 = new PolarCoordinate(
				radius - this._heightInRadius,
				_location._radian + this._widthInRadian / 2);

			points.Add(coordinateSystemView._toPoint(pt0));
			points.Add(coordinateSystemView._toPoint(pt1));
			points.Add(coordinateSystemView._toPoint(pt2));
			points.Add(coordinateSystemView._toPoint(pt3));

			// The nullable extremes start unset, so the first point seeds all four. Later points
			// only widen them.
			points.ForEach(p => {
				if(!minX.HasValue || p.X < minX)
				{
					minX = p.X;
				}
				if(!minY.HasValue || p.Y < minY)
				{
					minY = p.Y;
				}
				if(!maxX.HasValue || p.X > maxX)
				{
					maxX = p.X;
				}
				if(!maxY.HasValue || p.Y > maxY)
				{
					maxY = p.Y;
				}
			});

			return new RotatedShape(
				(minX.Value + maxX.Value) / 2,
				(minY.Value + maxY.Value) / 2,
				maxX.Value - minX.Value,
				maxY.Value - minY.Value,
				0);
		}

		/// <inheritdoc/>
		public override double _weight()
		{
			// NaN and non-double flow weights are skipped in both sums, so they add nothing.
			return _getFlowInWeight() + _getFlowOutWeight();
		}

		/// <inheritdoc/>
		public override int _getIndex()
		{
			// The index is this node's position in the owner plot's node view list.
			return _sankeyPlotView()._nodeViews.IndexOf(this);
		}

		/// <inheritdoc/>
		public override IInterfaceQuery queryInterface(string property)
		{
			// A "base" query returns the node itself. Any other property goes to the base class.
			if(property == "base")
			{
				return this;
			}
			return base.queryInterface(property);
		}

		/// <inheritdoc/>
		protected override IShape _shape()
		{
			var coordinateSystemView = _sankeyPlotView()._getSankeyRadialCoordinateSystemView();
			var center = coordinateSystemView._getCenter();

			double outerRadius = coordinateSystemView._getRadius();
			double innerRadius = outerRadius - _getHeightInRadius();
			double startRadian = coordinateSystemView._adjustPolarCoordinateRadian(_getLocation())._radian - _getWidthInRadian() / 2;
			double wedgeRadian = _getWidthInRadian();

			return new SectorShape(
				center,
				outerRadius,
				innerRadius,
				startRadian,
				wedgeRadian);
		}

		/// <inheritdoc/>
		public override PlotElementInfo _hitTest(
			IPoint pt,
			int zLevel,
			IPredicate<PlotElementInfo> predicate)
		{
			// A node only answers hit tests at its own z level and returns null at any other.
			if(this._zLevel != zLevel)
			{
				return null;
			}

			if(_hittest_node(this, pt))
			{
				// When the point is inside but the predicate rejects the result, null is returned
				// and the base hit test is not tried.
				var result = new PlotElementInfo(pt, this, this, ElementType.Series, null);
				if(predicate == null || predicate.predicate(result))
				{
					return result;
				}
				return null;
			}

			return base._hitTest(pt, zLevel, predicate);
		}

		bool _hittest_node(ISankeyRadialNodeView nv, IPoint pt)
		{
			var coordinateSystemView = _sankeyPlotView()._getSankeyRadialCoordinateSystemView();

			var center = coordinateSystemView._getCenter();

			double radius = coordinateSystemView._getRadius();
			double innerRadius = radius - nv._getHeightInRadius();

			double startRadian = nv._getLocation()._radian - nv._getWidthInRadian() / 2;
			double wedgeRadian = nv._getWidthInRadian();

			double deltaX = pt.X - center.X;
			double deltaY = pt.Y - center.Y;

			double distance2 = deltaX * deltaX + deltaY * deltaY;
			double innerRadius2 = innerRadius * innerRadius;
			double radius2 = radius * radius;
			// Squared distances are compared, so no square root is needed. Both ring edges count
			// as inside.
			if(distance2 < innerRadius2 || distance2 > radius2)
			{
				return false;
			}

			// All three angles are normalized to [0, 2π) so they can be compared directly.
			var radian = _adjustRadianRange(coordinateSystemView._toPolar(pt)._radian);
			var radian0 = _adjustRadianRange(startRadian);
			var radian1 = _adjustRadianRange(startRadian + wedgeRadian);

			// This is the wrap-around case. Example: start 6.0 and wedge 0.6 give an end of about
			// 0.317 after normalizing. Because 6.0 > 0.317, a point counts as inside when its
			// angle is at least 6.0 or at most 0.317.
			if(radian0 > radian1)
			{
				if(radian <= radian1)
				{
					return true;
				}

				if(radian >= radian0)
				{
					return true;
				}

				return false;
			}

			return radian >= radian0 && radian <= radian1;
		}

		double _adjustRadianRange(double radian)
		{
			// The C# % operator keeps the sign of the dividend, so negative input stays negative
			// and is shifted up. Example: -1 becomes -1 + 2π ≈ 5.283.
			radian %= (2 * Math.PI);
			if(radian < 0)
			{
				radian = radian + (2 * Math.PI);
			}

			return radian;
		}

		/// <summary>
		/// Gets the total weight of node where it is a destination in the sankey link.
		/// </summary>
		private double _getFlowInWeight()
		{
			var totalWeight = 0.0;
			foreach(var link in this._incomes)
			{
				var value = link._weight;
				// The weight is checked as a boxed double. Any other type, and NaN, are left out
				// of the sum.
				if(value is double && !Double.IsNaN((double)value))
				{
					totalWeight = totalWeight + (double)value;
				}
			}
			return totalWeight;
		}

		/// <summary>
		/// Gets the total weight of node where it is a source in the sankey link.
		/// </summary>
		private double _getFlowOutWeight()
		{
			var totalWeight = 0.0;
			foreach(var link in this._outcomes)
			{
				var value = link._weight;
				if(value is double && !Double.IsNaN((double)value))
				{
					totalWeight = totalWeight + (double)value;
				}
			}
			return totalWeight;
		}

		/// <inheritdoc/>
		protected override List<IPoint> BuildAdornerLocations()
		{
			// Returns the same four corners as _getLayoutShape, in the same order, as separate
			// points.
			var coordinateSystemView = _sankeyPlotView()._getSankeyRadialCoordinateSystemView();
			var result = new List<IPoint>();

			double radius = coordinateSystemView._getRadius();
			var pt0 = new PolarCoordinate(
				radius,
				_location._radian - this._widthInRadian / 2);
			var pt1 = new PolarCoordinate(
				radius,
				_location._radian + this._widthInRadian / 2);
			var pt2 = new PolarCoordinate(
				radius - this._heightInRadius,
				_location._radian - this._widthInRadian / 2);
			var pt3 = new PolarCoordinate(
				radius - this._heightInRadius,
				_location._radian + this._widthInRadian / 2);

			result.Add(coordinateSystemView._toPoint(pt0));
			result.Add(coordinateSystemView._toPoint(pt1));
			result.Add(coordinateSystemView._toPoint(pt2));
			result.Add(coordinateSystemView._toPoint(pt3));

			return result;
		}
		#endregion

		#region Tooltip
		/// <inheritdoc/>
		protected override string _createTooltipHtmlContent(TooltipOption tooltip)
		{
			// When there is no tooltip option, no node tooltip is produced.
			var template = _getTooltipTemplate(tooltip);
			if(template == null)
			{
				return null;
			}

			var engine = TemplateParser._defaultSyntaxEngine();
			var syntax = engine.parse(template);
			// The token provider is built over this node, so the template's $data expressions
			// resolve against it.
			var data = new NodeTokenProvider(this, null);
			var plotView = _sankeyPlotView();
			// The plot definition's plugins and plugin collection are passed to evaluation
			// alongside the parsed template.
			var plugins = plotView._getDefinition()._plotConfigOption.plugins;
			var extensions = plotView._getDefinition()._pluginCollection;
			var renderResult = engine.evaluate(syntax, data, plugins, extensions);
			return BuildTooltipHtml(renderResult);
		}

		private string _getTooltipTemplate(TooltipOption tooltip)
		{
			if(tooltip == null)
			{
				return null;
			}
			// A configured template always wins. The default template is built only when the
			// option's template is null.
			return tooltip.template ?? _defaultTooltipTemplate(_incomes, _outcomes);
		}

		private string _defaultTooltipTemplate(List<ISankeyRadialFlowView> incomes, List<ISankeyRadialFlowView> outcomes)
		{
			var templates = new List<string>();

			templates.Add("<table>");
			templates.Add("<tr><th>Source</th></tr>");
			// Each incoming flow at index i adds a name row and a weight row, both using the to(i)
			// expression.
			for(var i = 0; i < incomes.Count; i++)
			{
				var src = "<tr><td>$data.src.to(" + i + ").from.name</td></tr>";
				var dataPart = "<tr><td>$data.src.to(" + i + ").weight</td></tr>";
				templates.Add(src + dataPart);
			}

			templates.Add("</table><table><tr><th>Out</th></tr>");
			// Each outgoing flow at index i adds rows that use the from(i) expression, placed in a
			// second table.
			for(var i = 0; i < outcomes.Count; i++)
			{
				var dst = "<tr><td>$data.src.from(" + i + ").to.name</td></tr>";
				var dataPart = "<tr><td>$data.src.from(" + i + ").weight</td></tr>";
				templates.Add(dst + dataPart);
			}

			// The fragments are joined with an empty separator into one HTML string.
			return ArrayExtensions.Join(templates, "");
		}
		#endregion
	}
}
