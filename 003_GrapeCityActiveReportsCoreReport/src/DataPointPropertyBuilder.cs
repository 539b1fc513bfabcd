/*
 * Builds the colors and styles used to draw chart data points, provides the shared base for series
 * views, and registers a conditional-formatting rule builder for axis labels. A style applier asks
 * its color builder for a point's color, which is the legend color or the palette default with an
 * optional legend lightness applied. It sets that color as fill and stroke, then applies
 * marker-style options from the chart-wide config, the plot config and the point itself, in that
 * order, onto the same style object. Series views build their point views on first use and cache
 * them, along with their id, style bindings and common legend color. The axis-label plugin creates
 * a binder only for numeric rules, and that binder's applier sets axis label properties through
 * bindings looked up by name.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Default color builder for a point: it resolves a base color, then may override the lightness
	/// of that color for the legend.
	/// </summary>
	internal class LegendColorMapperBase<TPoint> : IPointColorBuilder where TPoint : IChartPointView
	{
		public IColor _buildColor(IChartPointView pointView)
		{
			// The double cast through object lets a generic TPoint be reached from the interface;
			// a point view that is not a TPoint throws InvalidCastException here.
			TPoint point = CastToSeriesView(pointView);
			IColor color = ResolveLegendColor(point);
			return ApplyLegendLightness(point, color);
		}
		protected virtual TPoint CastToSeriesView(IChartPointView pointView)
		{
			return (TPoint)(object)pointView;
		}
		/// <summary>
		/// Only a solid color on a point that has a legend lightness is changed; any other color,
		/// or a point with no lightness, is returned as is. The CSS string is parsed, converted to
		/// HSLA, rebuilt with the same hue, saturation and alpha but the given lightness, then
		/// converted back to an RGBA CSS string. For example, a color whose HSLA form is (h, s,
		/// 0.4, a) with a legend lightness of 0.8 becomes the RGBA equivalent of (h, s, 0.8, a).
		/// </summary>
		protected IColor ApplyLegendLightness(TPoint point, IColor color)
		{
			if ((object)color is ISolidColor)
			{
				if (point._getLegendLightness().HasValue)
				{
					ISolidColor solidColor = (object)color as ISolidColor;
					double lightness = (double)point._getLegendLightness().Value;
					IHslColor hslColor = ColorConverter2.ToHsla(ColorParser._buildNativeColorFromCss(solidColor.color));
					color = new ChartColor((ColorConverter2._toRgbaFromHsla(new HslaColor(hslColor.Hue, hslColor._saturation, lightness, hslColor._alpha)))._toCss());
				}
			}
			return color;
		}
		/// <summary>
		/// Falls back to the palette's default color of the point's plot definition when the point
		/// has no legend color of its own.
		/// </summary>
		protected virtual IColor ResolveLegendColor(TPoint point)
		{
			IColor color = point._getLegendColor();
			if (color == null)
			{
				color = point._getPlotView()._getDefinition()._getPaletteColorProvider()._defaultColor();
			}
			return color;
		}
	}

	/// <summary>
	/// Builds a point's normal, selected, unselected and hover styles; isSymbolStyle switches both
	/// the starting style and which converter applies the marker options.
	/// </summary>
	internal class StyleApplierBase<TPoint> : IPointStyleBuilder where TPoint : IChartPointView
	{
		readonly bool isSymbolStyle;
		IPointColorBuilder colorBuilder;
		/// <summary>
		/// With no color builder given, a LegendColorMapperBase over IChartPointView is used, which
		/// accepts any point view without a narrower cast.
		/// </summary>
		public StyleApplierBase(bool isSymbolStyle = false, IPointColorBuilder colorBuilder = null)
		{
			this.isSymbolStyle = isSymbolStyle;
			IPointColorBuilder builder;
			if (colorBuilder != null)
			{
				builder = colorBuilder;
			}
			else
			{
				IPointColorBuilder defaultBuilder = new LegendColorMapperBase<IChartPointView>();
				builder = defaultBuilder;
			}
			_pointColorBuilder = builder;
		}
		public IPointColorBuilder _pointColorBuilder
		{
			get
			{
				return colorBuilder;
			}
			private set
			{
				colorBuilder = value;
			}
		}
		/// <summary>
		/// The color goes in before the layered style options, so those options are applied on top
		/// of the fill and stroke set from it.
		/// </summary>
		public IStyle2 _buildPointStyle(IChartPointView pointView)
		{
			TPoint point = CastToSeriesView(pointView);
			IStyle2 style = CreateDefaultPointStyle();
			ApplyPointColor(style, _pointColorBuilder._buildColor(point), point);
			ApplyPointStyleOptions(style, point);
			return style;
		}
		/// <summary>
		/// Starts from an empty style and applies the chart-wide selected style, the plot's
		/// selected style, the point's own selected style and finally the caller's selectionStyle,
		/// in that order.
		/// </summary>
		public virtual IStyle2 _buildSelectedPointStyle(IChartPointView pointView, ISelectionStyleOption selectionStyle)
		{
			TPoint point = CastToSeriesView(pointView);
			IStyle2 style = StyleBuilder._buildStyle(default(System.Nullable<double>), null, default(System.Nullable<double>), null, default(System.Nullable<double>), null, default(System.Nullable<bool>));
			ApplyStyleOption(style, point._getPlotView()._getDefinition()._getDvConfigOption().selectedStyle);
			ApplyStyleOption(style, point._getPlotView()._getDefinition()._plotConfigOption.selectedStyle);
			ApplyStyleOption(style, point._internalSelectedStyle());
			ApplyStyleOption(style, selectionStyle);
			return style;
		}
		/// <summary>
		/// Same layering as the selected style but over the unselected options, and with no
		/// caller-supplied layer.
		/// </summary>
		public virtual IStyle2 _buildUnselectedPointStyle(IChartPointView pointView)
		{
			TPoint point = CastToSeriesView(pointView);
			IStyle2 style = StyleBuilder._buildStyle(default(System.Nullable<double>), null, default(System.Nullable<double>), null, default(System.Nullable<double>), null, default(System.Nullable<bool>));
			ApplyStyleOption(style, point._getPlotView()._getDefinition()._getDvConfigOption().unselectedStyle);
			ApplyStyleOption(style, point._getPlotView()._getDefinition()._plotConfigOption.unselectedStyle);
			ApplyStyleOption(style, point._internalUnselectedStyle());
			return style;
		}
		/// <summary>
		/// Hover styling comes only from the plot config; chart-wide and per-point options are not
		/// consulted here.
		/// </summary>
		public virtual IStyle2 _buildHoverPointStyle(IChartPointView pointView)
		{
			TPoint point = CastToSeriesView(pointView);
			IStyle2 style = StyleBuilder._buildStyle(default(System.Nullable<double>), null, default(System.Nullable<double>), null, default(System.Nullable<double>), null, default(System.Nullable<bool>));
			ApplyStyleOption(style, point._getPlotView()._getDefinition()._plotConfigOption.hoverStyle);
			return style;
		}
		protected virtual TPoint CastToSeriesView(IChartPointView pointView)
		{
			return (TPoint)(object)pointView;
		}
		/// <summary>
		/// A symbol style starts with every argument empty; otherwise the first and fifth numeric
		/// arguments are seeded with ChartDataLoader.GetIntValue(1).
		/// </summary>
		protected virtual IStyle2 CreateDefaultPointStyle()
		{
			if (isSymbolStyle)
			{
				return StyleBuilder._buildStyle(default(System.Nullable<double>), null, default(System.Nullable<double>), null, default(System.Nullable<double>), null, default(System.Nullable<bool>));
			}
			return StyleBuilder._buildStyle(new System.Nullable<double>((double)ChartDataLoader.GetIntValue(1)), null, default(System.Nullable<double>), null, new System.Nullable<double>((double)ChartDataLoader.GetIntValue(1)), null, default(System.Nullable<bool>));
		}
		/// <summary>
		/// A null color leaves fill and stroke as the starting style had them.
		/// </summary>
		protected virtual void ApplyPointColor(IStyle2 style, IColor color, TPoint point)
		{
			if (color != null)
			{
				style.Fill = color;
				style.stroke = color;
			}
		}
		/// <summary>
		/// The chart-wide layer goes through the general converter whatever isSymbolStyle is; the
		/// plot and point layers go through ApplyStyleOption, so they follow the symbol or
		/// data-point variant.
		/// </summary>
		protected virtual void ApplyPointStyleOptions(IStyle2 style, TPoint point)
		{
			ChartOptionConverter._applyStyleOption(style, point._getPlotView()._getDefinition()._getDvConfigOption().style);
			ApplyStyleOption(style, point._getPlotView()._getDefinition()._plotConfigOption.style);
			ApplyStyleOption(style, point._internalStyle());
		}
		protected void ApplyStyleOption(IStyle2 style, IMarkerStyle option)
		{
			if (isSymbolStyle)
			{
				ChartOptionConverter._applyDataPointSymbolStyleOption(style, option);
			}
			else
			{
				ChartOptionConverter._applyDataPointStyleOption(style, option);
			}
		}
	}

	/// <summary>
	/// Common state and behavior for a series of point views; subclasses supply the plot view, the
	/// identity text, how point views are created from the model, and the series style and detail
	/// value.
	/// </summary>
	internal abstract class SeriesViewBase<TParent, TPoint, TModel> : ChartElement3<TParent>, ISeriesPointView, IView, IInterfaceQuery, IHoverable, ISelectable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding, IStyledPoint, ISeriesModel, IShapeContainer where TParent : IView where TPoint : IChartPointView where TModel : IPointsView
	{
		/// <summary>
		/// Built on the first GetId call, or copied from another series by cloneId.
		/// </summary>
		string id;
		bool isHovered;
		IRectangle rectangle;
		ChartSeriesStyle seriesStyle;
		SelectionStyleOption selectedStyleOption;
		SelectionStyleOption unselectedStyleOption;
		/// <summary>
		/// Either set explicitly or cached by the color getter once every non-empty point agrees on
		/// one legend color.
		/// </summary>
		IColor legendColor;
		/// <summary>
		/// Stays null until first requested, then holds the views filled once from the model.
		/// </summary>
		System.Collections.Generic.List<TPoint> pointViews;
		bool legendFiltered;
		protected readonly TModel model;
		protected abstract string ComputeIdentityContent();
		protected abstract void FillPointViews(System.Collections.Generic.List<TPoint> views, TModel pointsModel);
		public abstract IPlotViewBase _getPlotView();
		public abstract SeriesStyle _getSeriesStyle();
		public abstract IPointKeyProvider _getDetailValue();
		public bool _legendFiltered
		{
			get
			{
				return legendFiltered;
			}
			set
			{
				legendFiltered = value;
			}
		}
		/// <summary>
		/// The rectangle starts as Rectangle.ReadOnlyRect until a subclass calls SetRectangle; the
		/// legend-filtered flag starts from a loaded value.
		/// </summary>
		public SeriesViewBase(TParent parent, TModel model) : base(parent)
		{
			rectangle = Rectangle.ReadOnlyRect;
			legendColor = null;
			this.model = model;
			_legendFiltered = ChartDataLoader.GetIntValue(0) != 0;
		}
		/// <summary>
		/// FillPointViews runs only on the first call; later calls return the same list, so a model
		/// change after that is not reflected unless the list is rebuilt elsewhere.
		/// </summary>
		protected System.Collections.Generic.List<TPoint> GetPointViews()
		{
			if (pointViews == null)
			{
				pointViews = new System.Collections.Generic.List<TPoint>();
				FillPointViews(pointViews, model);
			}
			return pointViews;
		}
		public IRectangle _rectangle()
		{
			return rectangle;
		}
		protected IPlotDefinition2 GetDefinition()
		{
			return _getPlotView()._getDefinition();
		}
		protected void SetRectangle(IRectangle value)
		{
			rectangle = value;
		}
		public void cloneId(ISeriesPointView source)
		{
			id = source.GetId();
		}
		/// <summary>
		/// Delegates to LayoutPointViews, which does nothing unless a subclass overrides it.
		/// </summary>
		public void _layout(IRenderSurface surface, IRectangle bounds, IRenderState state)
		{
			LayoutPointViews(surface, bounds, state);
		}
		protected virtual void LayoutPointViews(IRenderSurface surface, IRectangle bounds, IRenderState state)
		{
		}
		public virtual System.Collections.Generic.List<IShape> _shapes()
		{
			return new System.Collections.Generic.List<IShape>();
		}
		protected virtual ChartSeriesStyle CreateSeriesStyleBinding()
		{
			return new ChartSeriesStyle(null);
		}
		/// <summary>
		/// Returns null when the style has never been requested through the style property or has
		/// not been changed since, so callers get a value only for real edits.
		/// </summary>
		public IMarkerStyle _internalStyle()
		{
			if (seriesStyle != null)
			{
				if (seriesStyle._isChanged())
				{
					return seriesStyle;
				}
			}
			return null;
		}
		/// <summary>
		/// Starts from the chart-wide selected style and merges the plot's selected style into it.
		/// </summary>
		protected SelectionStyleOption CreateSelectedStyle()
		{
			SelectionStyleOption option = new SelectionStyleOption(GetDefinition()._getDvConfigOption().selectedStyle);
			StyleOptionMerger._mergeToInternalSelectionStyleOption(option, GetDefinition()._plotConfigOption.selectedStyle);
			return option;
		}
		/// <summary>
		/// Like _internalStyle, yields the option only if it was created through selectedStyle and
		/// then changed.
		/// </summary>
		protected ISelectionStyleOption InternalSelectedStyle()
		{
			if (selectedStyleOption != null)
			{
				if (selectedStyleOption._isChanged())
				{
					return selectedStyleOption;
				}
			}
			return null;
		}
		protected SelectionStyleOption CreateUnselectedStyle()
		{
			SelectionStyleOption option = new SelectionStyleOption(GetDefinition()._getDvConfigOption().unselectedStyle);
			StyleOptionMerger._mergeToInternalSelectionStyleOption(option, GetDefinition()._plotConfigOption.unselectedStyle);
			return option;
		}
		protected ISelectionStyleOption InternalUnselectedStyle()
		{
			if (unselectedStyleOption != null)
			{
				if (unselectedStyleOption._isChanged())
				{
					return unselectedStyleOption;
				}
			}
			return null;
		}
		/// <summary>
		/// When the model itself is not filtered, the legend flag decides; a filtered model returns
		/// the value loaded for index 1.
		/// </summary>
		public bool _isFiltered()
		{
			if (!model._filtered)
			{
				return _legendFiltered;
			}
			return ChartDataLoader.GetIntValue(1) != 0;
		}
		public void _traversePointView<TContext>(IViewVisitor<IChartPointView, TContext> visitor, TContext context) where TContext: IEventState
		{
			ViewArrayTraverser._traverseViewArray<IChartPointView, TPoint, TContext>(visitor, GetPointViews(), context);
		}
		public bool _isHover()
		{
			return isHovered;
		}
		/// <summary>
		/// Only stores the flag; no event or redraw is triggered here.
		/// </summary>
		public void _updateHover(bool value)
		{
			if (isHovered != value)
			{
				isHovered = value;
			}
		}
		/// <summary>
		/// Stops at the first unselected point and returns the value loaded for index 0; if none is
		/// unselected, including an empty series, the value for index 1 is returned.
		/// </summary>
		public bool _isSelected()
		{
			using (System.Collections.Generic.List<TPoint>.Enumerator enumerator = GetPointViews().GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					if (!enumerator.Current._isSelected())
					{
						return ChartDataLoader.GetIntValue(0) != 0;
					}
				}
			}
			return ChartDataLoader.GetIntValue(1) != 0;
		}
		/// <summary>
		/// The series keeps no selection flag of its own; the value is pushed to every point view.
		/// </summary>
		public void _updateSelected(bool value)
		{
			using (System.Collections.Generic.List<TPoint>.Enumerator enumerator = GetPointViews().GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					enumerator.Current._updateSelected(value);
				}
			}
		}
		/// <summary>
		/// The id is the plot view's id followed by the subclass's identity text, computed once and
		/// then reused.
		/// </summary>
		public string GetId()
		{
			if (id == null)
			{
				id = _getPlotView().GetId() + ComputeIdentityContent();
			}
			return id;
		}
		public void _applyConditionFormattingRule(IConditionalFormattingRule rule)
		{
			rule._evaluate(this);
		}
		public void _afterApplyConditionFormattingRules()
		{
		}
		public GrapeCity.DataVisualization.Options.ElementType ElementType
		{
			get
			{
				return (GrapeCity.DataVisualization.Options.ElementType)ChartDataLoader.GetIntValue(26);
			}
		}
		public IElementView parent
		{
			get
			{
				return _getPlotView();
			}
		}
		public System.Collections.Generic.List<object> items
		{
			get
			{
				return model._dataSlices._items;
			}
		}
		public bool selected
		{
			get
			{
				return _isSelected();
			}
			set
			{
				_updateSelected(value);
			}
		}
		public bool hover
		{
			get
			{
				return _isHover();
			}
			set
			{
				_updateHover(value);
			}
		}
		public IMarkerStyle style
		{
			get
			{
				if (seriesStyle == null)
				{
					seriesStyle = CreateSeriesStyleBinding();
				}
				return seriesStyle;
			}
		}
		public ISelectionStyleOption selectedStyle
		{
			get
			{
				if (selectedStyleOption == null)
				{
					selectedStyleOption = CreateSelectedStyle();
				}
				return selectedStyleOption;
			}
		}
		public ISelectionStyleOption unselectedStyle
		{
			get
			{
				if (unselectedStyleOption == null)
				{
					unselectedStyleOption = CreateUnselectedStyle();
				}
				return unselectedStyleOption;
			}
		}
		/// <summary>
		/// Point views that do not implement IChartItem map to null and are dropped.
		/// </summary>
		public System.Collections.Generic.List<IChartItem> points
		{
			get
			{
				System.Collections.Generic.List<TPoint> views = GetPointViews();
				System.Collections.Generic.List<IChartItem> items = ArrayExtensions.Map<IChartItem, TPoint>(views, view => (object)view as IChartItem);
				return ArrayExtensions.filter<IChartItem>(items, item => item != null);
			}
		}
		/// <summary>
		/// Also drops views that report themselves as not visible, so the result can be shorter
		/// than points.
		/// </summary>
		public System.Collections.Generic.List<IChartItem> visiblePoints
		{
			get
			{
				System.Collections.Generic.List<TPoint> views = GetPointViews();
				System.Collections.Generic.List<IChartItem> items = ArrayExtensions.Map<IChartItem, TPoint>(views, view => view._isVisible() ? (object)view as IChartItem : null);
				return ArrayExtensions.filter<IChartItem>(items, item => item != null);
			}
		}
		/// <summary>
		/// If nothing is cached, the non-empty points are scanned. The first legend color found is
		/// kept, and any later different one clears the cache and returns null. For example, red,
		/// red gives red, which stays cached; red then blue gives null, and the scan repeats on the
		/// next read.
		/// </summary>
		public IColor color
		{
			get
			{
				if (legendColor == null)
				{
					using (System.Collections.Generic.List<TPoint>.Enumerator enumerator = GetPointViews().GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							TPoint point = enumerator.Current;
							if (!point._isEmptyModel())
							{
								if (legendColor != null)
								{
									if (!legendColor.equalsWith(point._getLegendColor()))
									{
										legendColor = null;
										return legendColor;
									}
								}
								legendColor = point._getLegendColor();
							}
						}
					}
				}
				return legendColor;
			}
			set
			{
				legendColor = value;
			}
		}
		public System.Collections.Generic.List<IShape> shapes
		{
			get
			{
				return _shapes();
			}
		}
		/// <summary>
		/// These three names are answered by the series itself; all others go to the base class.
		/// </summary>
		public override IInterfaceQuery queryInterface(string name)
		{
			if (name == "IPalette" || name == "ICssStyleProvider" || name == "INamedElement")
			{
				return this;
			}
			return base.queryInterface(name);
		}
	}

	/// <summary>
	/// Plugin that supplies conditional-formatting rules targeting axis labels.
	/// </summary>
	internal class AxisLabelRuleBuilderPlugin : IConditionalFormattingRuleBuilderHost, IInterfaceQuery, IPlugin
	{
		string pluginName;
		string pluginType;
		double pluginPriority;
		/// <summary>
		/// Name and Type come from the same text resource, and priority from a loaded value.
		/// </summary>
		public AxisLabelRuleBuilderPlugin()
		{
			Name = TextResources.DecodeText("", 59806);
			Type = TextResources.DecodeText("", 59806);
			priority = ChartDataLoader.GetDoubleValue(1);
		}
		/// <summary>
		/// Only a non-null rule whose type is "Numeric" gets a binder; any other rule yields null,
		/// so this plugin contributes nothing for it.
		/// </summary>
		public IConditionalFormattingRule buildConditionalFormattingRule(OverlayRule rule, System.Collections.Generic.List<IPluginConfig> plugins, PluginCollection pluginCollection)
		{
			if (rule != null)
			{
				if (rule.type == "Numeric")
				{
					return new AxisLabelRuleBinder(rule, plugins, pluginCollection);
				}
			}
			return null;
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
		/// Unlike the series view, unknown names return null here rather than falling through to a
		/// base.
		/// </summary>
		public IInterfaceQuery queryInterface(string name)
		{
			if (name == "IPlugin" || name == "IConditionFormattingRuleBuilder")
			{
				return this;
			}
			return null;
		}
		/// <summary>
		/// Shared instance created once when the type is initialized.
		/// </summary>
		public static readonly AxisLabelRuleBuilderPlugin _defaultPlugin = new AxisLabelRuleBuilderPlugin();
	}

	internal class AxisLabelRuleBinder : ElementBinderBase<IAxisLabelView>
	{
		public AxisLabelRuleBinder(OverlayRule rule, System.Collections.Generic.List<IPluginConfig> plugins, PluginCollection pluginCollection = null) : base(rule, plugins, pluginCollection)
		{
		}
		/// <summary>
		/// An action gets the bound axis label only when its targetElement matches the resource
		/// text; otherwise it has no target.
		/// </summary>
		protected override IAxisLabelView SelectTarget(ActionDefinition action)
		{
			if (action.targetElement == TextResources.DecodeText("", 63516))
			{
				return GetTarget();
			}
			return null;
		}
		protected override IApplicable<IAxisLabelView> CreateApplier(ActionDefinition action, System.Collections.Generic.List<IPluginConfig> plugins, PluginCollection pluginCollection)
		{
			return new AxisLabelPropertyApplier(action, plugins, pluginCollection);
		}
	}

	internal class AxisLabelPropertyApplier : PropertyApplier<IAxisLabelView>
	{
		public AxisLabelPropertyApplier(ActionDefinition action, System.Collections.Generic.List<IPluginConfig> plugins, PluginCollection pluginCollection) : base(action, plugins, pluginCollection)
		{
		}
		/// <summary>
		/// The binding is looked up by property name on each call, and the value is written through
		/// it onto the axis label view.
		/// </summary>
		protected override void ApplyProperty(IAxisLabelView target, string propertyName, object value)
		{
			GetBinding(propertyName)._setValue(target, value);
		}
	}
}
