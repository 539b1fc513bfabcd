/*
 * Lays out, measures and draws rankflow chart labels, and supplies axis plugins for those charts.
 * TextLabelBase holds a text string and its RankflowPlotConfig and creates a ChartTextView for
 * them on first use. When it renders, it checks itself for overlap, skips drawing if flagged, and
 * otherwise rotates the text about its rectangle's center. RankflowLabelLayoutPolicy picks the
 * rectangle a label's view is laid out into from the bounds, the measured size and the config's
 * offset, position and placement. MajorUnitScalePlugin enlarges the major unit when an axis range
 * exceeds a maximum count. StrictModePlugin copies other axes' dimensions onto an axis of a
 * matching type.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Base for rankflow text labels; subclasses supply _layout, and may override the default style
	/// or the whole style build.
	/// </summary>
	internal abstract class TextLabelBase<TView> : ChartElement3<TView>, IRankflowTextView, IOverlappable, IShapeView, IView, IInterfaceQuery where TView : IView
	{
		/// <summary>
		/// Set through _setOverlap by the overlap check; when true, RenderContent draws nothing for
		/// this label.
		/// </summary>
		private bool overlapped;
		/// <summary>
		/// Cached view, built on the first _getTextView call; GetClipRegion returns null while it
		/// is still unset.
		/// </summary>
		private ITextView textView;
		protected readonly string text;
		protected readonly RankflowPlotConfig textOption;
		public abstract void _layout(IRenderSurface surface, IRectangle bounds, IRenderState state);
		public TextLabelBase(TView view, string text, RankflowPlotConfig textOption) : base(view)
		{
			this.text = text;
			this.textOption = textOption;
			// The starting overlap flag comes from a loaded constant compared with zero;
			// RenderContent's overlap check can change it later.
			overlapped = ChartDataLoader.GetIntValue(0) != 0;
			textView = null;
		}
		/// <summary>
		/// Returns the overflow mode from the config's text style, or a loaded default mode when no
		/// config is given.
		/// </summary>
		private GrapeCity.DataVisualization.Options.TextOverflow GetTextOverflow(RankflowPlotConfig option)
		{
			System.Nullable<GrapeCity.DataVisualization.Options.TextOverflow> overflow;
			overflow = (((object)option == null) ? null : ((System.Nullable<GrapeCity.DataVisualization.Options.TextOverflow>)option.textStyle.overflow));
			if (overflow.HasValue)
			{
				return overflow.Value;
			}
			return (GrapeCity.DataVisualization.Options.TextOverflow)ChartDataLoader.GetIntValue(0);
		}
		private System.Nullable<GrapeCity.DataVisualization.Options.HAlign> GetAlignment(RankflowPlotConfig option)
		{
			if (((object)option == null))
			{
				return default(System.Nullable<GrapeCity.DataVisualization.Options.HAlign>);
			}
			return (System.Nullable<GrapeCity.DataVisualization.Options.HAlign>)option.textStyle.alignment;
		}
		private System.Nullable<double> GetAngle(RankflowPlotConfig option)
		{
			if (((object)option == null))
			{
				return default(System.Nullable<double>);
			}
			return (System.Nullable<double>)option.angle;
		}
		/// <summary>
		/// Builds the style in layers: an empty style, then the default text style, then the
		/// config's text style, then its data label style. Each layer is applied over the previous
		/// one in that order.
		/// </summary>
		protected virtual IStyle2 BuildTextStyle(RankflowPlotConfig option)
		{
			IStyle2 style;
			System.Nullable<double> none;
			none = default(System.Nullable<double>);
			style = StyleBuilder._buildStyle(none, null, none, null, none, null, default(System.Nullable<bool>));
			StyleBuilder._applyAllStyle(style, _getDefaultStyle());
			if (((object)option != null))
			{
				ChartOptionConverter._applyTextStyleOption(style, option.textStyle);
				ChartOptionConverter._applyDataLabelStyleFromStyleOption(style, textOption.style);
			}
			return style;
		}
		/// <summary>
		/// Subclasses override this to change the base layer that BuildTextStyle starts from.
		/// </summary>
		protected virtual IStyle2 _getDefaultStyle()
		{
			return BorderStyles._defaultTextStyle();
		}
		/// <summary>
		/// A clip rectangle is produced only when the overflow mode equals one loaded value and the
		/// text view already exists; every other case returns null.
		/// </summary>
		protected override IRegion GetClipRegion()
		{
			System.Nullable<GrapeCity.DataVisualization.Options.TextOverflow> overflow;
			IRectangle rectangle;
			overflow = (((object)textOption == null) ? null : ((System.Nullable<GrapeCity.DataVisualization.Options.TextOverflow>)textOption.textStyle.overflow));
			if (overflow.HasValue)
			{
				if ((overflow.Value == (GrapeCity.DataVisualization.Options.TextOverflow)ChartDataLoader.GetIntValue(0)))
				{
					if ((textView != null))
					{
						rectangle = textView._getRectangle();
						// Width and height are raised to at least a loaded lower bound, so a
						// smaller measured width is replaced by that bound.
						return RegionBuilder.defaultRegionBuilder.buildRectangleRegion((double?)rectangle.Left, (double?)rectangle.Top, (double?)((rectangle.width > ChartDataLoader.GetDoubleValue(0)) ? rectangle.width : ChartDataLoader.GetDoubleValue(0)), (double?)((rectangle.height > ChartDataLoader.GetDoubleValue(0)) ? rectangle.height : ChartDataLoader.GetDoubleValue(0)));
					}
				}
			}
			return null;
		}
		/// <summary>
		/// A label that is visible by the base rules but has null or empty text is shown only when
		/// the config's showNullRankflowLabel is true. For example, text "" with that flag false
		/// gives false.
		/// </summary>
		public override bool _isVisible()
		{
			bool isVisible;
			isVisible = base._isVisible();
			if (isVisible)
			{
				if ((text == null) || (text == ""))
				{
					return textOption.showNullRankflowLabel;
				}
			}
			return isVisible;
		}
		public RankflowPlotConfig _getTextOption()
		{
			return textOption;
		}
		/// <summary>
		/// Overflow, style and alignment are read from the config once, on the first call; later
		/// calls return the same view.
		/// </summary>
		public ITextView _getTextView()
		{
			if ((textView == null))
			{
				textView = new ChartTextView(this, text, GetTextOverflow(textOption), null, (GrapeCity.DataVisualization.Options.HAlign)ChartDataLoader.GetIntValue(1), (GrapeCity.DataVisualization.Options.VAlign)ChartDataLoader.GetIntValue(1), BuildTextStyle(textOption), null, GetAlignment(textOption), null);
			}
			return textView;
		}
		/// <summary>
		/// Calling this also creates the text view if it does not exist yet.
		/// </summary>
		public virtual IMeasureInfo _measure(IRenderSurface surface, ISize size)
		{
			return _getTextView()._measure(surface, size);
		}
		/// <summary>
		/// Runs the overlap check first and returns early if this label was marked overlapped;
		/// otherwise it sets the view's transform and renders it.
		/// </summary>
		protected override void RenderContent(IRenderSurface surface, IRenderState state)
		{
			System.Nullable<double> angle;
			IMatrix transform;
			if ((textOption != null))
			{
				// The check receives a list holding only this label, together with the render
				// state.
				System.Collections.Generic.List<IRankflowTextView> views = new System.Collections.Generic.List<IRankflowTextView>
				{
					this
				};
				GrapeCity.DataVisualization.Options.OverlappingLabels overlapping = textOption.overlappingLabels;
				// An unset (zero) overlap mode is replaced by a loaded default before the check
				// runs.
				if ((overlapping == 0))
				{
					overlapping = (GrapeCity.DataVisualization.Options.OverlappingLabels)ChartDataLoader.GetIntValue(1);
				}
				IntersectionChecker._checkOverlap<IRankflowTextView>(state, views, overlapping);
			}
			if (_getOverlap())
			{
				return;
			}
			ITextView view = _getTextView();
			angle = GetAngle(textOption);
			// A rotation is built only when an angle is set and differs from a loaded constant.
			// The angle is converted from degrees to radians and applied about the rectangle's
			// center.
			if ((angle.HasValue && !(angle == ChartDataLoader.GetDoubleValue(0))))
			{
				IPoint center = view._getRectangle().center;
				transform = PointTransforms._buildRotateMatrix(MathHelpers._degreeToRadian((double)angle.Value), center);
			}
			else
			{
				transform = null;
			}
			// Assigned in both branches, so a rotation from an earlier render is cleared when no
			// angle applies.
			view._transform = transform;
			view._render(surface, state);
		}
		public bool _getOverlap()
		{
			return overlapped;
		}
		public void _setOverlap(bool value)
		{
			overlapped = value;
		}
		/// <summary>
		/// Shifts the text view's rectangle by the given deltas. For example, Left 10 with dx 5
		/// becomes 15.
		/// </summary>
		public void _translate(double dx, double dy)
		{
			IRectangle rectangle = _getTextView()._getRectangle();
			rectangle.Left = rectangle.Left + dx;
			rectangle.Top = rectangle.Top + dy;
		}
		/// <summary>
		/// Gives the overlap check a rotated box built from the rectangle's center and size; with
		/// no angle set, it uses a loaded default angle.
		/// </summary>
		public IShape _shape()
		{
			IRectangle rectangle = _getTextView()._getRectangle();
			System.Nullable<double> angle = GetAngle(textOption);
			return new RotatedShape(rectangle.center.X, rectangle.center.Y, rectangle.width, rectangle.height, MathHelpers._degreeToRadian((angle == null) ? ChartDataLoader.GetDoubleValue(0) : angle.Value));
		}
	}
	/// <summary>
	/// Stateless, so the single shared _defaultLayoutPolicy instance can serve every label.
	/// </summary>
	internal class RankflowLabelLayoutPolicy : IRankflowLabelLayouter
	{
		public void _layoutRankflowLableView(IRenderSurface surface, IRectangle bounds, IRenderState state, IRankflowTextView label, ISize size)
		{
			RankflowPlotConfig option = label._getTextOption();
			ITextView view = label._getTextView();
			IPoint center = bounds.center;
			// With no config, the offset, position and placement each fall back to loaded
			// constants.
			double offset = ((option != null) ? option.offset : ChartDataLoader.GetDoubleValue(0));
			GrapeCity.DataVisualization.Options.TextPosition position = (GrapeCity.DataVisualization.Options.TextPosition)((option == null) || (option.position == null) ? ChartDataLoader.GetIntValue(3) : (int)option.position.Value);
			GrapeCity.DataVisualization.Options.Placement placement = (GrapeCity.DataVisualization.Options.Placement)((option != null) ? (int)option.placement : ChartDataLoader.GetIntValue(0));
			// When the position equals one loaded value or is zero, the label is centered on the
			// bounds, and no offset or placement is used.
			if ((((int)position == ChartDataLoader.GetIntValue(3)) || (position == 0)))
			{
				IRectangle target;
				if ((size.width != bounds.width || size.height != bounds.height))
				{
					// The top-left corner is the center minus the size divided by a loaded
					// constant. When the size equals the bounds, the bounds are used directly.
					target = new Rectangle(center.X - size.width / ChartDataLoader.GetDoubleValue(16), center.Y - size.height / ChartDataLoader.GetDoubleValue(16), size.width, size.height);
				}
				else
				{
					target = bounds;
				}
				view._layout(surface, target, state);
				return;
			}
			// Each placement branch aligns the label to one edge of the bounds. If the position
			// equals GetIntValue(14), the label sits inside that edge; otherwise it sits outside
			// it. For example, with Left 100, offset 4 and width 30, the label's Left is 104
			// inside and 66 outside.
			if (((int)placement == ChartDataLoader.GetIntValue(1)))
			{
				if (((int)position == ChartDataLoader.GetIntValue(14)))
				{
					view._layout(surface, new Rectangle(bounds.Left + offset, center.Y - size.height / ChartDataLoader.GetDoubleValue(16), size.width, size.height), state);
					return;

				}
				view._layout(surface, new Rectangle(bounds.Left - offset - size.width, center.Y - size.height / ChartDataLoader.GetDoubleValue(16), size.width, size.height), state);
				return;
			}
			// Right-edge placement: inside is right minus offset minus width, outside is right
			// plus offset; the label stays vertically centered.
			if (((int)placement == ChartDataLoader.GetIntValue(14)))
			{
				if (((int)position == ChartDataLoader.GetIntValue(14)))
				{
					view._layout(surface, new Rectangle(bounds.right - offset - size.width, center.Y - size.height / ChartDataLoader.GetDoubleValue(16), size.width, size.height), state);
					return;

				}
				view._layout(surface, new Rectangle(bounds.right + offset, center.Y - size.height / ChartDataLoader.GetDoubleValue(16), size.width, size.height), state);
				return;
			}
			// Top-edge placement: the label is horizontally centered, with its top at Top plus
			// offset inside, or its bottom offset above Top outside.
			if (((int)placement == ChartDataLoader.GetIntValue(3)))
			{
				if (((int)position == ChartDataLoader.GetIntValue(14)))
				{
					view._layout(surface, new Rectangle(center.X - size.width / ChartDataLoader.GetDoubleValue(16), bounds.Top + offset, size.width, size.height), state);
					return;

				}
				view._layout(surface, new Rectangle(center.X - size.width / ChartDataLoader.GetDoubleValue(16), bounds.Top - offset - size.height, size.width, size.height), state);
				return;
			}
			// Bottom-edge placement: inside puts the label's bottom offset above bottom; outside
			// starts it offset below bottom.
			if (((int)placement == ChartDataLoader.GetIntValue(21)))
			{
				if (((int)position == ChartDataLoader.GetIntValue(14)))
				{
					view._layout(surface, new Rectangle(center.X - size.width / ChartDataLoader.GetDoubleValue(16), bounds.bottom - offset - size.height, size.width, size.height), state);
					return;

				}
				view._layout(surface, new Rectangle(center.X - size.width / ChartDataLoader.GetDoubleValue(16), bounds.bottom + offset, size.width, size.height), state);
				return;
			}
			// Any other placement is handled here: GetIntValue(14) puts the label below the
			// bounds, and any other position puts it above.
			if (((int)position == ChartDataLoader.GetIntValue(14)))
			{
				view._layout(surface, new Rectangle(center.X - size.width / ChartDataLoader.GetDoubleValue(16), bounds.bottom + offset, size.width, size.height), state);
				return;

			}
			view._layout(surface, new Rectangle(center.X - size.width / ChartDataLoader.GetDoubleValue(16), bounds.Top - offset - size.height, size.width, size.height), state);
		}
		public RankflowLabelLayoutPolicy()
		{
		}
		public static readonly RankflowLabelLayoutPolicy _defaultLayoutPolicy = new RankflowLabelLayoutPolicy();
	}
	internal class MajorUnitScalePlugin : LinearAxisScale, IAxisScalePolicyProvider, IInterfaceQuery, IPlugin
	{
		/// <summary>
		/// Upper limit on how many major units the axis range may be split into.
		/// </summary>
		private readonly double maxUnitCount;
		private string pluginName;
		private string pluginType;
		private double pluginPriority;
		public MajorUnitScalePlugin(double maxUnitCount)
		{
			Name = TextResources.DecodeText("", 57841);
			Type = TextResources.DecodeText("", 61046);
			this.maxUnitCount = maxUnitCount;
			priority = ChartDataLoader.GetDoubleValue(0);
		}
		/// <summary>
		/// range is max minus min plus a loaded constant. When range exceeds maxUnitCount and
		/// maxUnitCount is above a loaded bound, the unit is floor(range / maxUnitCount), but never
		/// below the loaded default. For example, range 230 with maxUnitCount 100 gives floor 2,
		/// which is then compared with that default.
		/// </summary>
		public override double calculateMajorUnit(double min, double max)
		{
			double unit = ChartDataLoader.GetDoubleValue(1);
			double range;
			range = (max - min + ChartDataLoader.GetDoubleValue(1));
			if ((range > maxUnitCount))
			{
				if ((maxUnitCount > ChartDataLoader.GetDoubleValue(0)))
				{
					unit = MathHelper.larger(ChartDataLoader.GetDoubleValue(1), MathHelper.floor(new System.Nullable<double>(range / maxUnitCount)));
				}
			}
			return unit;
		}
		public string Name
		{
			get
			{
				return pluginName;
			}
			private set
			{
				pluginName = value;
			}
		}
		public string Type
		{
			get
			{
				return pluginType;
			}
			private set
			{
				pluginType = value;
			}
		}
		public double priority
		{
			get
			{
				return pluginPriority;
			}
			private set
			{
				pluginPriority = value;
			}
		}
		/// <summary>
		/// Acts as the scale policy only for scale type zero; for any other type it returns null.
		/// </summary>
		public IAxisScale buildAxisScalePolicy(IAxisOptionModel axisOption, GrapeCity.DataVisualization.Options.ValueScaleType scaleType)
		{
			if ((scaleType == 0))
			{
				return this;
			}
			return null;
		}
		/// <summary>
		/// Answers to its two own interface names and passes every other name to the base class.
		/// </summary>
		public override IInterfaceQuery queryInterface(string name)
		{
			if ((name == TextResources.DecodeText("", 59877) || name == TextResources.DecodeText("", 60476)))
			{
				return this;
			}
			return base.queryInterface(name);
		}
		/// <summary>
		/// Shared instance whose maximum unit count is a loaded constant.
		/// </summary>
		public static readonly MajorUnitScalePlugin defaultPlugin = new MajorUnitScalePlugin(ChartDataLoader.GetDoubleValue(115));
	}
	internal class StrictModePlugin : IStyleApplier, IInterfaceQuery, IPlugin
	{
		private string pluginName;
		private string pluginType;
		private double pluginPriority;
		public StrictModePlugin()
		{
			Name = TextResources.DecodeText("", 59071);
			Type = TextResources.DecodeText("", 59122);
			priority = ChartDataLoader.GetDoubleValue(1);
		}
		public string Name
		{
			get
			{
				return pluginName;
			}
			private set
			{
				pluginName = value;
			}
		}
		public string Type
		{
			get
			{
				return pluginType;
			}
			private set
			{
				pluginType = value;
			}
		}
		public double priority
		{
			get
			{
				return pluginPriority;
			}
			private set
			{
				pluginPriority = value;
			}
		}
		/// <summary>
		/// Does nothing when config or its arguments are null.
		/// </summary>
		public void apply(IAxisView axis, System.Collections.Generic.List<IAxisView> axes, IPluginConfig config)
		{
			IChartOption arguments;
			System.Nullable<bool> strictMode;
			IAxisKind axisKind;
			if (((config != null) && (config.arguments != null)))
			{
				arguments = config.arguments;
				if ((arguments is IStrictModeOption))
				{
					strictMode = ((IStrictModeOption)arguments)._strictMode;
				}
				else
				{
					strictMode = null;
				}
				// The arguments serve as the axis kind directly when they implement it. Otherwise
				// an Axis2 is built from their option and the strict-mode value read above, which
				// may be null.
				if ((config.arguments is IAxisKind))
				{
					axisKind = (IAxisKind)arguments;
				}
				else
				{
					IAxisKind created = new Axis2(arguments.option(), strictMode);
					axisKind = created;
				}
				// Only when the kind's type equals this axis's type is every dimension of every
				// other axis in the list applied to this axis. The axis itself is skipped by
				// reference comparison.
				if ((axisKind.type == axis.axisType))
				{
					using (System.Collections.Generic.List<IAxisView>.Enumerator axisEnumerator = axes.GetEnumerator())
					{
						while (axisEnumerator.MoveNext())
						{
							IAxisView other = axisEnumerator.Current;
							if (((object)other != (object)axis))
							{
								using (System.Collections.Generic.List<IDimension>.Enumerator dimensionEnumerator = other._getDimensions().GetEnumerator())
								{
									while (dimensionEnumerator.MoveNext())
									{
										IDimension dimension = dimensionEnumerator.Current;
										axis._applyDimension(dimension);
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Unlike MajorUnitScalePlugin, names it does not recognize return null and are not passed
		/// on to a base class.
		/// </summary>
		public IInterfaceQuery queryInterface(string name)
		{
			if (name == TextResources.DecodeText("", 59428) || name == TextResources.DecodeText("", 57348))
			{
				return this;
			}
			return null;
		}
		public static readonly StrictModePlugin _defaultPlugin = new StrictModePlugin();
	}
	/// <summary>
	/// Copies the three intervals once, at construction; the private setters keep them fixed
	/// afterwards.
	/// </summary>
	internal class TickIntervalPolicy : LineAxisDefinition, IAxisIntervalInfo, IAxisDefinition, IInterfaceQuery
	{
		private double majorTickInterval;
		private double minorTickInterval;
		private double labelInterval;
		public double _majorTickInterval
		{
			get
			{
				return majorTickInterval;
			}
			private set
			{
				majorTickInterval = value;
			}
		}
		public double _minorTickInterval
		{
			get
			{
				return minorTickInterval;
			}
			private set
			{
				minorTickInterval = value;
			}
		}
		public double _labelInterval
		{
			get
			{
				return labelInterval;
			}
			private set
			{
				labelInterval = value;
			}
		}
		/// <summary>
		/// The axis base is built with a fresh AxisIntervalViewBuilder, and the interval values are
		/// copied from the intervals argument.
		/// </summary>
		public TickIntervalPolicy(ICoordinateSystemDefinition coordinateSystem, IAxis2 axis, GrapeCity.DataVisualization.Chart.Orientation orientation, IAxisIntervals intervals) : base(coordinateSystem, axis, orientation, new AxisIntervalViewBuilder())
		{
			_majorTickInterval = intervals.majorTickInterval;
			_minorTickInterval = intervals.minorTickInterval;
			_labelInterval = intervals.labelInterval;
		}
	}
}
