/*
 * Models one sector of a sunburst or donut chart as a point view that holds its own ring geometry
 * (center, outer and inner radius, start angle and sweep). It also builds child sector views from
 * hierarchy nodes and supports hit testing, cloning, adorner placement and tree traversal. layout
 * stores the geometry and samples the outline into the X/Y arrays. The setters and layout reset
 * adorner locations so they are rebuilt from the current geometry. Rendering runs through
 * RenderContent, which applies style and flushes a drawables collection holding only this view,
 * which draws itself through Draw. A plugin supplies the visibility policy that _isVisible
 * consults to hide points deeper than one level whose key is null.
 */
using GrapeCity.DataVisualization.Options;
using System;
using System.Collections.Generic;


namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	#region plot-view

	class DonutPointView : HierarchicalPointAbstraction<ISunburstPlotView, IPointView>, IPointView, IHierarchyPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IArcView, IDrawable
	{
		private IPoint __center;
		private double __radius;
		private double __innerRadius;
		private double __startAngle;
		private double __sweep;
		/// <summary>
		/// Holds only this view. RenderContent flushes it, queryInterface returns it for
		/// "PieSeriesView", and _hitTest asks it whether a point lies inside.
		/// </summary>
		private readonly ElementCollection __drawables;
		public DonutPointView(ISunburstPlotView plotView, IPointView parent, IHierarchyValueNode node, IPointStyleBuilder styleBuilder)
			: base(plotView, parent, node, styleBuilder)
		{
			this.__drawables = new ElementCollection(new IDrawable[] { this });
		}
		/// <summary>
		/// Builds a new SectorShape from the current fields on every call, so it always reflects
		/// the latest layout or setter values.
		/// </summary>
		public override IShape _shape()
		{
			return new SectorShape(this.__center, this.__radius, this.__innerRadius, this.__startAngle, this.__sweep);
		}

		public override IInterfaceQuery queryInterface(string name)
		{
			if (name == "PieSeriesView")
			{
				return this.__drawables;
			}
			else
			{
				return base.queryInterface(name);
			}
		}

		/// <summary>
		/// The clone has no parent and no style builder, so it stands outside the hierarchy, and
		/// its children are not copied. The geometry and visibility are carried over, with the X/Y
		/// arrays passed through slice and the center through clone.
		/// </summary>
		public IPointView _clone()
		{
			var result = new DonutPointView(this._getPlotView() as ISunburstPlotView, null, this.model, null);

			result._setXs(ArrayExtensions.slice(this._getXs()));
			result._setYs(ArrayExtensions.slice(this._getYs()));

			result._visible = this._visible;

			result._setCenter(this._getCenter().clone());
			result._setInnerRadius(this._getInnerRadius());
			result._setRadius(this._getRadius());
			result._setStartAngle(this._getStartAngle());
			result._setSweep(this._getSweep());
			return result;
		}

		public IPoint _getCenter()
		{
			return this.__center;
		}

		public void _setCenter(IPoint a)
		{
			this.__center = a;
			this.ResetAdornerLocations();
		}
		public double _getRadius()
		{
			return this.__radius;
		}
		/// <summary>
		/// The nullable setters ignore null, keeping the previous value and leaving adorner
		/// locations untouched.
		/// </summary>
		public void _setRadius(double? a)
		{
			if (a != null)
			{
				this.__radius = (double)a;
				this.ResetAdornerLocations();
			}
		}

		public double _getInnerRadius()
		{
			return this.__innerRadius;
		}
		public void _setInnerRadius(double? a)
		{
			if (a != null)
			{
				this.__innerRadius = (double)a;
				this.ResetAdornerLocations();
			}
		}

		public double _getStartAngle()
		{
			return this.__startAngle;
		}

		public void _setStartAngle(double? a)
		{
			if (a != null)
			{
				this.__startAngle = (double)a;
				this.ResetAdornerLocations();
			}
		}

		public double _getSweep()
		{
			return this.__sweep;
		}

		public void _setSweep(double? a)
		{
			if (a != null)
			{
				this.__sweep = (double)a;
				this.ResetAdornerLocations();
			}
		}

		/// <summary>
		/// Samples the outline between both radii from the start angle to start plus sweep, using a
		/// loader-supplied sample count. It replaces the X/Y arrays, so it must run after all five
		/// geometry fields are set.
		/// </summary>
		private void _computePoints()
		{
			var val = PolygonHelper.SampleEllipse(this.__startAngle, this.__sweep + this.__startAngle, this.__radius, this.__innerRadius, this.__center, ChartDataLoader.GetIntValue(39));

			this._setXs(val.Xs);
			this._setYs(val.Ys);

			this.ResetAdornerLocations();
		}

		/// <summary>
		/// Collects points along the outer arc from start to start plus sweep at a fixed step. It
		/// then adds the center when the inner radius equals the loader's zero constant, or else
		/// points along the inner arc walked in the same direction.
		/// </summary>
		protected override List<IPoint> CreateAdornerLocations()
		{
			var startAngle = this._getStartAngle();
			var sweep = this._getSweep();
			// A sweep equal to that constant is replaced so the step below is never zero; a zero
			// step would keep the loops from advancing.
			if (sweep == ChartDataLoader.GetDoubleValue(0))
			{
				sweep = ChartDataLoader.GetDoubleValue(1);
			}
			double theta = sweep;
			// Larger sweeps are divided into more steps, picked by comparing against two loader
			// thresholds.
			if (sweep > ChartDataLoader.GetDoubleValue(40))
			{
				theta = sweep / ChartDataLoader.GetDoubleValue(28);
			}
			else if (sweep > ChartDataLoader.GetDoubleValue(16))
			{
				theta = sweep / ChartDataLoader.GetDoubleValue(16);
			}
			var center = this._getCenter();
			var r = this._getRadius();
			var rs = new List<IPoint>();
			{
				// The end test uses <= on an accumulated double, so whether the final angle itself
				// is added depends on rounding.
				for (var theta1 = startAngle; theta1 <= startAngle + sweep; theta1 += theta)
				{
					ArrayExtensions.Push(rs, new IPoint[] { new Point2D(center.X + Math.Cos(theta1) * r, center.Y + Math.Sin(theta1) * r) });
				}
				r = this._getInnerRadius();
				if (r == ChartDataLoader.GetDoubleValue(0))
				{
					ArrayExtensions.Push(rs, new IPoint[] { this._getCenter().clone() });
				}
				else
				{
					for (var theta2 = startAngle; theta2 <= startAngle + sweep; theta2 += theta)
					{
						ArrayExtensions.Push(rs, new IPoint[] { new Point2D(center.X + Math.Cos(theta2) * r, center.Y + Math.Sin(theta2) * r) });
					}
				}
			}
			return rs;
		}

		/// <summary>
		/// Applies the same rule as PointVisibilityPlugin at creation time: nodes deeper than one
		/// level with a null key get no view. Children share this view's Owner and take it as their
		/// parent.
		/// </summary>
		protected override IHierarchyPointView CreateChildView(IHierarchyValueNode a)
		{
			if (((a._depth() > 1) && (a.Key == null)))
			{
				return null;
			}
			return new DonutPointView(this.Owner, this, a, null);
		}

		/// <summary>
		/// Writes the fields directly, bypassing the setters' null checks, and leaves the single
		/// adorner reset to _computePoints.
		/// </summary>
		public void layout(IPoint a, double b, double c, double d, double e)
		{
			this.__center = a;
			this.__radius = b;
			this.__innerRadius = c;
			this.__startAngle = d;
			this.__sweep = e;
			this._computePoints();
		}

		/// <summary>
		/// Clears the style, computes and applies the state-dependent style, then applies the
		/// external style after it, all between beginTransform and restoreTransform, before drawing
		/// through the drawables collection.
		/// </summary>
		protected override void RenderContent(IRenderSurface a, IRenderState b)
		{
			a.beginTransform();
			StyleBuilder._clearStyle(a);
			var style = this._calculateStyle(b);
			StyleBuilder._applyStyle(a, style);
			this.ApplyExternalStyle(a);
			this.__drawables._flush(a, b);
			a.restoreTransform();
		}

		public void Draw(IRenderSurface a, IRenderState b)
		{
			var center = this._getCenter().X;
			var cy = this._getCenter().Y;
			// The outer and inner radii are scaled by the same _scale-derived term in opposite
			// directions. When _scale rises above the base constant, the outer edge grows and the
			// inner edge shrinks.
			var radius = this._getRadius() * ((this._scale - ChartDataLoader.GetDoubleValue(1)) / ChartDataLoader.GetDoubleValue(16) + ChartDataLoader.GetDoubleValue(1));
			var innerRadius = this._getInnerRadius() * (ChartDataLoader.GetDoubleValue(1) - (this._scale - ChartDataLoader.GetDoubleValue(1)) / ChartDataLoader.GetDoubleValue(16));
			var startAngle = this._getStartAngle();
			var sweep = this._getSweep();
			// cornerRadius is always null here, so pathData depends only on how the builder
			// handles a null corner radius.
			ICornerRadius cornerRadius = null;
			var pathData = ChartShapeBuilder._buildDonutSegmentWithBorderRadius(center, cy, radius, innerRadius, startAngle, sweep, cornerRadius);
			var fillDirection = this.GetPlotDefinition()._plotConfigOption.gradientFillDirection;
			// The gradient branch runs only when a non-default gradient direction is configured
			// and the current fill is already a RadialGradient.
			if (fillDirection.HasValue && fillDirection != default(GradientFillDirection) && a.fill is RadialGradient)
			{
				a.beginTransform();
				// Color stops are recomputed over the inner-to-outer range when the direction
				// matches a loader-given value, and otherwise over the range from zero to the
				// outer radius.
				var colorStops = GradientMath._calcColorStopWithRadius((a.fill as RadialGradient).colorStops, ((int)fillDirection.GetValueOrDefault() == ChartDataLoader.GetIntValue(3)) ? innerRadius : ChartDataLoader.GetDoubleValue(0), radius);
				IPoint center1 = new Point2D(ChartDataLoader.GetDoubleValue(29), ChartDataLoader.GetDoubleValue(29));
				var gradient = new RadialGradient(center1, ChartDataLoader.GetDoubleValue(29), center1, ChartDataLoader.GetDoubleValue(29), colorStops);
				// fillOpacity is read before fill is replaced and then written back, so swapping
				// the gradient keeps the existing opacity.
				var fillOpacity = a.fillOpacity;
				a.fill = gradient;
				a.fillOpacity = fillOpacity;
				// A full ring whose two radii are equal is drawn directly as a donut. In other
				// cases an ellipse is drawn clipped to the segment's region, and then the segment
				// itself.
				if (radius == innerRadius && sweep >= MathHelpers.TwoPi)
				{
					a.drawDonut(center, cy, radius, innerRadius, startAngle, sweep, null, null);
				}
				else
				{
					IRegion region = null;
					if (pathData != null)
					{
						region = RegionBuilder.defaultRegionBuilder.buildPathRegion(pathData);
					}
					else
					{
						var donutPath = ChartPathBuilder._defaultPathBuilder._buildDonutSegment(center, cy, radius, innerRadius, startAngle, sweep);
						region = RegionBuilder.defaultRegionBuilder.buildPathRegion(donutPath);
					}
					a.beginTransform();
					a.stroke = ChartColor.None();
					a.fill = ChartColor.None();
					a.restoreTransform();
					a.drawEllipse(center, cy, radius, radius, region, null);
					if (pathData != null)
					{
						a.drawPath(pathData, default(PathFillType), default(LineCap), default(LineJoin), null, null);
					}
					else
					{
						a.drawDonut(center, cy, radius, innerRadius, startAngle, sweep, null, null);
					}
				}
				a.restoreTransform();
				return;
			}
			// Without a gradient, the built path is preferred and the donut primitive serves as
			// the fallback when the builder returned null.
			if (pathData != null)
			{
				a.drawPath(pathData, default(PathFillType), default(LineCap), default(LineJoin), null, null);
				return;
			}
			a.drawDonut(this._getCenter().X, this._getCenter().Y, this._getRadius(), this._getInnerRadius() * (ChartDataLoader.GetDoubleValue(1) - (this._scale - ChartDataLoader.GetDoubleValue(1)) / ChartDataLoader.GetDoubleValue(16)), this._getStartAngle(), this._getSweep(), null, null);
		}

		/// <summary>
		/// First tests the distance against the squared outer and inner radii, which avoids square
		/// roots. It then converts the sector's middle angle and the point's angle with loader
		/// constants and accepts the point if their normalized difference is within halfSweep.
		/// </summary>
		public bool _contains(IPoint a)
		{
			var dx = a.X - this._getCenter().X;
			var dy = a.Y - this._getCenter().Y;
			var dist2 = dx * dx + dy * dy;

			var r2 = this._getRadius()*this._getRadius();
			var r3 = this._getInnerRadius()*this._getInnerRadius();
			if (dist2 <= r2 && dist2 >= r3)
			{
				var halfSweep = this._getSweep() * ChartDataLoader.GetDoubleValue(18) / Math.PI;
				var angle = AngleUtility.NormalizeAngle(this._getStartAngle() * ChartDataLoader.GetDoubleValue(20) / Math.PI + halfSweep);
				var theta = Math.Atan2(dy, dx) * ChartDataLoader.GetDoubleValue(20) / Math.PI;
				if (Math.Abs(AngleUtility.NormalizeAngle(angle - theta)) <= halfSweep)
				{
				return true;
				}
			}
			return false;
		}

		public bool _cutOff()
		{
			return false;
		}

		public override ILabelView _createDataLabelView(DataLabelOptions2 options)
		{
			var a = this._dataLabel();
			if (a != null)
			{
				return new SunburstPointLabel(this, a, options);
			}
			return null;
		}

		/// <summary>
		/// Returns a hit only when the z-level matches, the view is visible and the drawables
		/// contain the point. A supplied predicate can still reject it.
		/// </summary>
		public override PlotElementInfo _hitTest(IPoint a, int zLevel, IPredicate<PlotElementInfo> pda)
		{
			if (this._zLevel != zLevel)
			{
				return null;
			}
			if (this._isVisible())
			{
				if (this.__drawables.contains(a))
				{
					var b = new PlotElementInfo(a, this, this, (GrapeCity.DataVisualization.Options.ElementType)ChartDataLoader.GetIntValue(19), null);
					if (pda != null)
					{
						if (((pda != null) && (!pda.predicate(b))))
						{
							return null;
						}
					}

					return b;
				}
			}
			return null;
		}

		/// <summary>
		/// Treats a missing policy as visible.
		/// </summary>
		private bool __issueVisibility()
		{
			var policy = this.Owner._getPointVisibilityPolicy();
			if (policy != null)
			{
				if ((!policy._shouldVisible(this)))
				{
					return false;
				}
			}
			return true;
		}

		public IPointView _getParentPointView()
		{
			return this._parentPointView;
		}

		/// <summary>
		/// Pre-order walk. A cancelled context is checked on entry to every node, so an action that
		/// sets _cancel stops the subtrees visited after it.
		/// </summary>
		public void _traversePointView<TContext>(IViewVisitor<IPointView, TContext> action, TContext traverseContext) where TContext : IEventState
		{
			if (((traverseContext != null) && (traverseContext._cancel)))
			{
				return;
			}
			action.Invoke(this, traverseContext);
			foreach (var child in this._children)
			{
				(child as IPointView)._traversePointView(action, traverseContext);
			}
		}

		/// <summary>
		/// Post-order walk that visits children from last to first before this view. It has no
		/// cancellation check.
		/// </summary>
		public void _deepLastTraversePointView<TContext>(IViewVisitor<IPointView, TContext> action, TContext traverseContext)
		{
			foreach (var child in ArrayExtensions.reverse(ArrayExtensions.slice(this._children)))
			{
				(child as IPointView)._deepLastTraversePointView(action, traverseContext);
			}
			action.Invoke(this, traverseContext);
		}

		/// <summary>
		/// Hidden if any ancestor is hidden (checked recursively through parents), then if the
		/// policy rejects this view, and only then defers to the base class.
		/// </summary>
		public override bool _isVisible()
		{
			if (this._getParentPointView() != null)
			{
				if (!this._getParentPointView()._isVisible())
				{
					return false;
				}
			}
			if (!this.__issueVisibility())
			{
				return false;
			}
			return base._isVisible();
		}
	}
	#endregion


	#region Point-view-visibility-policy

	/// <summary>
	/// Plugin that acts as its own visibility policy. _buildPointVisibilityPolicy hands out this
	/// instance only for plot views that are both hierarchical and sunburst, and returns null for
	/// any other.
	/// </summary>
	class PointVisibilityPlugin : IPointVisibilityPolicy, IPointVisibilityPolicyBuilder, IInterfaceQuery, IPlugin
	{
		public PointVisibilityPlugin()
		{
			this.Name = "pie-point-visibility";
			this.Type = "null";
			this.priority = ChartDataLoader.GetDoubleValue(0);
		}
		/// <summary>
		/// Non-point views and points at depth one or less are always visible. Deeper points are
		/// hidden only when their key is null.
		/// </summary>
		public bool _shouldVisible(IChartPointView a)
		{
			if ((a is IPointView))
			{
				IPointView point = a as IPointView;
				if ((point._depth() <= 1))
				{
					return true;
				}
				else if ((point.GetKey() == null))
				{
					return false;
				}
			}
			return true;
		}

		public IPointVisibilityPolicy _buildPointVisibilityPolicy(IPlotViewBase a)
		{
			if (((a is IHierarchicalPlotView) && (a is ISunburstPlotView)))
			{
				return this;
			}

			return null;
		}
		public string Name { get; private set; }

		public string Type { get; private set; }

		public double priority { get; private set; }


		/// <summary>
		/// Answers with this instance only for the two module names it checks, and with null for
		/// every other name.
		/// </summary>
		public IInterfaceQuery queryInterface(string name)
		{
			if (name != VisualUIObjectModule._name)
			{
				if (name != ChartOptionResolver._name)
				{
					return null;
				}
			}
			return this;
		}

		/// <summary>
		/// Shared default instance of this plugin.
		/// </summary>
		public static readonly PointVisibilityPlugin _defaultPlugin = new PointVisibilityPlugin();
	}
	#endregion
}
