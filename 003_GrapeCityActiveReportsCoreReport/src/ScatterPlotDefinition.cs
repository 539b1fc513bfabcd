/*
 * Chart plugins that decide whether a plot configuration can be drawn as a line plot or a scatter
 * plot, and the builders and views that draw it. Each plugin's _buildPlotDefinition checks the
 * plot type and the first value encoding and returns either a definition or null. The definition
 * carries a view builder, a data builder and a legend builder. The view builder creates a series
 * view, which turns each data series into a renderer or series object. LineSeriesRenderer gathers
 * point locations during layout and draws them as one closed polyline during rendering.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
	/// <summary>
	/// Plugin that yields a line plot definition only when the plot type matches and the first
	/// value encoding is a plain field encoding.
	/// </summary>
	internal class LinePlugin2 : IPlotDefinitionFactory, IInterfaceQuery, IPlugin {
		string _name;
		string _type;
		double _priority;
		public LinePlugin2() {
			Name = "";
			Type = "";
			// Priority is read once from the loader at construction, and the private setter keeps
			// it fixed afterwards.
			priority = ChartDataLoader.GetDoubleValue(16);
		}
		public IPlotDefinition2 _buildPlotDefinition(IPlotAreaDefinition dataContainer, PlotOption2 plotConfig, ICoordinateSystemHolder configCategoryOption) {
			if (plotConfig.type == "") {
				// The definition is built first so its value encodings can be inspected; if the
				// checks below fail, it is discarded and null is returned.
				ParallelCoordinateSystemFactory<IPlotAreaDefinition> view = new ParallelCoordinateSystemFactory<IPlotAreaDefinition>(dataContainer, dataContainer._findDataSchema(plotConfig.data), plotConfig, "", new LinePlotViewBuilder(), new PlotDataBuilder(), new LineLegendBuilder(false, false), null);
				IValueEncoding[] valueDefs = view._getValueDefinitions();
				// A missing or empty encoding list, or a first encoding that is not a field
				// encoding, falls through to the null return.
				if (valueDefs != null && valueDefs.Length != 0 && ArrayExtensions.Get<IValueEncoding>(valueDefs, 0) is IFieldEncodingDefinition) {
					return view;
				}
			}
			return null;
		}
		public string Name {
			get {
				return _name;
			}
			private set {
				_name = value;
			}
		}
		public string Type {
			get {
				return _type;
			}
			private set {
				_type = value;
			}
		}
		public double priority {
			get {
				return _priority;
			}
			private set {
				_priority = value;
			}
		}
		public IInterfaceQuery queryInterface(string interfaceName) {
			if (interfaceName == "" || interfaceName == "") {
				return this;
			}
			return null;
		}

		/// <summary>
		/// Shared instance created when the type is first initialized.
		/// </summary>
		public readonly static LinePlugin2 _defaultPlugin = new LinePlugin2();
	}
	internal class LineLegendBuilder : DefaultLegendSymbolViewBuilder {
		public LineLegendBuilder(bool defaultMarker = false, bool defaultLine = true) : base(defaultMarker, defaultLine) {
		}
		/// <summary>
		/// Legend symbols for line plots use a LineLegendSymbol with symbols off and no colour or
		/// style builder, bound to the given plot definition.
		/// </summary>
		public override ILegendSymbol _buildLegendSymbolView(IPlotDefinition2 plotDef) {
			LineLegendSymbol result = new LineLegendSymbol(false, null, null);
			((ILegendSymbol)result)._setPlotDefinition(plotDef);
			return result;
		}
	}
	internal class LineSeriesView<T1> : ParallelPlotViewBase<T1, IParallelSeriesView, IPlotDataModel, IParallelPlotDataModel>, ILinePlotView, IAxisLayout, IParallelPlotView, IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding where T1 : IPlotAreaView {
		public LineSeriesView(T1 baseView, IPlotDataModel plotDef, IParallelPlotDataModel configCategoryDef) : base(baseView, plotDef, configCategoryDef) {
		}

		/// <summary>
		/// Every series in this view is drawn by a LineSeriesRenderer.
		/// </summary>
		protected override IParallelSeriesView CreateSeriesView(IParallelSeriesDataModel series) {
			return new LineSeriesRenderer(this, series);
		}
	}
	internal class LinePlotViewBuilder : IPlotViewBuilder {
		/// <summary>
		/// Returns null unless every type check passes, the plot type matches, a base view exists
		/// and the first value encoding is a field encoding; this mirrors the check in LinePlugin2.
		/// </summary>
		public IPlotViewBase _buildPlotView(IPlotAreaView baseView, IPlotDefinition2 plotDef, IPlotData configCategoryDef) {
			if (plotDef is IPlotDataModel && configCategoryDef is IParallelPlotDataModel && plotDef._plotOption.type == "" && baseView != null) {
				IPlotDataModel plotDef0 = plotDef as IPlotDataModel;
				IValueEncoding[] valueDefs = plotDef0._getValueDefinitions();
				if (valueDefs != null && valueDefs.Length != 0 && ArrayExtensions.Get<IValueEncoding>(valueDefs, 0) is IFieldEncodingDefinition) {
					return new LineSeriesView<IPlotAreaView>(baseView, plotDef0, configCategoryDef as IParallelPlotDataModel);
				}
			}
			return null;
		}
	}
	internal class LinePoint : CategoryPointLocator<IParallelSeriesView, IParallelPointDataModel> {
		public LinePoint(IParallelSeriesView owner, ICategoryValue baseSeries, IParallelPointDataModel coordinateValue, IPointStyleBuilder plottedPoint) : base(owner, baseSeries, coordinateValue, plottedPoint) {
		}
	}
	internal class LineSeriesRenderer : ParallelSeriesBase<ILinePlotView, IParallelPointView, IParallelSeriesDataModel> {
		List<double> xValues;
		List<double> yValues;
		public LineSeriesRenderer(ILinePlotView owner, IParallelSeriesDataModel baseSeries) : base(owner, baseSeries) {
		}
		protected IStyle2 CreateDefaultLineStyle() {
			return BorderStyles._defaultLineStyle();
		}
		/// <summary>
		/// The base layout runs first so the point views have their locations before those
		/// locations are copied into the coordinate lists.
		/// </summary>
		protected override void LayoutPointViews(IRenderSurface renderer, IRectangle coordinateMapper, IRenderState coordinateMapperClip) {
			base.LayoutPointViews(renderer, coordinateMapper, coordinateMapperClip);
			// The lists are rebuilt on each layout, so coordinates left over from an earlier
			// layout are not reused.
			xValues = new List<double>();
			yValues = new List<double>();
			IParallelPointView[] plottingPoints = _getParallelPointViews();
			if (plottingPoints.Length == 0) {
				return;
			}
			foreach (IParallelPointView p in plottingPoints) {
				IPoint coordinate = p._getLocation();
				// Points without a location are skipped, so the line joins the remaining points
				// directly.
				if (coordinate != null) {
					ArrayExtensions.Push<double>(xValues, new double[1] {
						coordinate.X
					});
					ArrayExtensions.Push<double>(yValues, new double[1] {
						coordinate.Y
					});
				}
			}
			// Appending the first coordinate again closes the path. For example, points (0,0),
			// (5,2), (3,4) give x = [0,5,3,0] and y = [0,2,4,0].
			if (xValues.Count > 0) {
				ArrayExtensions.Push<double>(xValues, new double[1] {
					ArrayExtensions.Get<double>(xValues, 0)
				});
			}
			if (yValues.Count > 0) {
				ArrayExtensions.Push<double>(yValues, new double[1] {
					ArrayExtensions.Get<double>(yValues, 0)
				});
			}
		}
		/// <summary>
		/// This reads the lists built in LayoutPointViews, so layout must run before render; until
		/// then xValues is null.
		/// </summary>
		protected override void RenderContent(IRenderSurface renderer, IRenderState coordinateMapperClip) {
			// Styles are applied inside a begin/restore pair so that they affect only this series'
			// drawing.
			renderer.beginTransform();
			ApplyStyles(renderer, coordinateMapperClip);
			// Nothing is drawn when no point had a location, though the transform is still
			// restored.
			if (xValues.Count > 0 && yValues.Count > 0) {
				renderer.drawLines(xValues, yValues, null, null);
			}
			renderer.restoreTransform();
		}
		/// <summary>
		/// Returns no view for a null point or for a point whose raw aggregate value is null.
		/// </summary>
		protected override IParallelPointView CreatePointView(ICategoryValue baseSeries, IParallelPointDataModel point) {
			if (point != null) {
				if (point._getValue().rawValue != (AggregateValue)null) {
					return new LinePoint(this, baseSeries, point, null);
				}
			}
			return null;
		}
		protected override void ApplyDefaultStyles(IStyle2 strokeStyle) {
			StyleBuilder._applyStyle(strokeStyle, CreateDefaultLineStyle());
		}
		/// <summary>
		/// The palette's default colour is set first and the series colour afterwards, so a
		/// non-null series colour wins. If both are null, the stroke keeps the colour from
		/// ApplyDefaultStyles.
		/// </summary>
		protected override void ApplyCustomStyles(IStyle2 strokeStyle) {
			IColor result = GetDefinition()._getPaletteColorProvider()._defaultColor();
			if (result != null) {
				strokeStyle.stroke = result;
			}
			IColor stroke = color;
			if (stroke != null) {
				strokeStyle.stroke = stroke;
			}
		}
	}
	internal partial class ScatterPlotDefinition<T1> : ParallelPlotBase<T1, IEncodingCollection>, IParallelPlotDefinition, IPlotDataModel, IPlotDefinition2, IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost where T1 : IPlotDefinition {
		/// <summary>
		/// Starts each scatter definition with empty detail, value and aggregated-field lists, and
		/// passes null for every other encoding slot.
		/// </summary>
		protected override IEncodingCollection CreateEncodingsDefinition() {
			return new EncodingDefinitions2(null, new List<IDetailEncoding>(), new List<IValueEncoding>(), null, null, null, null, null, new List<IAggregatedFieldEncoding>(), new List<IAggregatedFieldEncoding>());
		}
	}
	/// <summary>
	/// Plugin that yields a scatter plot definition for matching plot types that use Cartesian
	/// axes.
	/// </summary>
	internal class ScatterPlugin : IPlotDefinitionFactory, IInterfaceQuery, IPlugin {
		string _name;
		string _type;
		double _priority;
		public ScatterPlugin() {
			Name = "";
			Type = "";
			priority = ChartDataLoader.GetDoubleValue(28);
		}
		public IPlotDefinition2 _buildPlotDefinition(IPlotAreaDefinition dataContainer, PlotOption2 plotConfig, ICoordinateSystemHolder configCategoryOption) {
			if (plotConfig.type == "") {
				if (plotConfig.config.axisMode == GrapeCity.DataVisualization.Options.AxisMode.Cartesian) {
					IPlotDataModel view = null;
					// Both branches build the same definition with the same arguments, whatever
					// swapAxes is set to.
					if (plotConfig.config.swapAxes) {
						view = new ScatterPlotDefinition<IPlotAreaDefinition>(dataContainer, dataContainer._findDataSchema(plotConfig.data), plotConfig, "", new ScatterPlotViewBuilder(), new PlotDataBuilder(), new ScatterLegendBuilder(false, false), null);
					}
					else {
						view = new ScatterPlotDefinition<IPlotAreaDefinition>(dataContainer, dataContainer._findDataSchema(plotConfig.data), plotConfig, "", new ScatterPlotViewBuilder(), new PlotDataBuilder(), new ScatterLegendBuilder(false, false), null);
					}
					IValueEncoding[] valueDefs = view._getValueDefinitions();
					// A definition with no value encodings is rejected.
					if (valueDefs.Length == 0) {
						return null;
					}
					IValueEncoding valueDef = ArrayExtensions.Get<IValueEncoding>(valueDefs, 0);
					// A field encoding is accepted as it stands.
					if (valueDef is IFieldEncodingDefinition) {
						return view;
					}
					// An aggregated encoding is accepted only when the definition also has both a
					// parallel plot config option and a category encoding.
					if (valueDef is IAggregatedValueEncoding && view._getParallelPlotConfigOption() != null && view._getCategoryEncodingDefinition() != null) {
						return view;
					}
					return null;
				}
			}
			return null;
		}
		public string Name {
			get {
				return _name;
			}
			private set {
				_name = value;
			}
		}
		public string Type {
			get {
				return _type;
			}
			private set {
				_type = value;
			}
		}
		public double priority {
			get {
				return _priority;
			}
			private set {
				_priority = value;
			}
		}
		public IInterfaceQuery queryInterface(string interfaceName) {
			if (interfaceName == "" || interfaceName == "") {
				return this;
			}
			return null;
		}

		/// <summary>
		/// Shared instance created when the type is first initialized.
		/// </summary>
		public readonly static ScatterPlugin _defaultPlugin = new ScatterPlugin();
	}
	internal class ScatterLegendBuilder : DefaultLegendSymbolViewBuilder {
		public ScatterLegendBuilder(bool defaultMarker = false, bool defaultLine = true) : base(defaultMarker, defaultLine) {
		}
		public override ILegendSymbol _buildLegendSymbolView(IPlotDefinition2 plotDef) {
			// An unset symbols option counts as false, and this value is passed as
			// LineLegendSymbol's first argument.
			bool? symbols = plotDef._plotConfigOption.symbols;
			if (!symbols.HasValue) {
				symbols = false;
			}
			LineLegendSymbol result = new LineLegendSymbol(symbols.Value, LegendSymbolColorBuilder2._legendSymbolColorBuilder(), LegendSymbolStyleBuilder3._legendSymbolStyleBuilder());
			((ILegendSymbol)result)._setPlotDefinition(plotDef);
			return result;
		}
	}
	internal class ScatterSeriesView<T1> : PlotViewContainer<T1, IConnectingSeriesView, IPlotDataModel, IParallelPlotDataModel>, IScatterPlotView, IParallelAxisLookupView, IParallelPlotView, IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding where T1 : IPlotAreaView {
		public ScatterSeriesView(T1 baseView, IPlotDataModel plotDef, IParallelPlotDataModel configCategoryDef) : base(baseView, plotDef, configCategoryDef) {
		}

		/// <summary>
		/// Every series in a scatter view is represented by a LineSeries2.
		/// </summary>
		protected override IConnectingSeriesView CreateSeriesView(IParallelSeriesDataModel series) {
			return new LineSeries2(this, series);
		}
	}
	internal class ScatterPlotViewBuilder : IPlotViewBuilder {
		/// <summary>
		/// Unlike LinePlotViewBuilder, this does not inspect the value encodings; it needs only a
		/// base view, a matching plot type and the expected data model types.
		/// </summary>
		public IPlotViewBase _buildPlotView(IPlotAreaView baseView, IPlotDefinition2 plotDef, IPlotData configCategoryDef) {
			if (baseView != null && plotDef._plotOption.type == "" && plotDef is IPlotDataModel && configCategoryDef is IParallelPlotDataModel) {
				IPlotDataModel plotDef0 = plotDef as IPlotDataModel;
				IParallelPlotDataModel configCategoryDef0 = configCategoryDef as IParallelPlotDataModel;
				return new ScatterSeriesView<IPlotAreaView>(baseView, plotDef0, configCategoryDef0);
			}
			return null;
		}

	}
	/// <summary>
	/// Point view for scatter series; its placement and behaviour come entirely from
	/// AxisPointLocator.
	/// </summary>
	internal class ScatterPoint : AxisPointLocator<IConnectingSeriesView, IParallelPointDataModel>, IParallelSymbolPointView, IParallelPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IMarkerView, IRectangleView, ICurvePointView, IPosition {
		public ScatterPoint(IConnectingSeriesView seriesView, ICategoryValue baseSeries, IParallelPointDataModel coordinateValue, IPointStyleBuilder plottedPoint) : base(seriesView, baseSeries, coordinateValue, plottedPoint) {
		}
	}
}
