/*
 * Draws the marker shown beside a chart legend entry. Binding to a legend item view records its
 * shape and size, merges the selected and unselected selection styles, builds the data-point and
 * text styles, and then calls OnSymbolChanged. Measuring and rendering read the bound view and the
 * plot definition, so _bindLegendItem and _setPlotDefinition must run first. Rendering picks a
 * symbol definition from the plot's providers and draws it in a square centred in the given box.
 * Subclasses can change measuring, rendering, whether the symbol shows, and what happens after
 * binding.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using System;
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Options;
internal class LegendSymbol : ILegendSymbol
{
    private IMarkerStyle dataPointStyleOption;
    private IPlotDefinition2 plotDefinition;
    private ILegendItemView legendItemView;
    private ISelectionStyleOption unselectedStyle;
    private ISelectionStyleOption selectedStyle;
    private TextStyle textStyle;
    /// <summary>
    /// Builds the style that render passes to the created symbol; fixed at construction.
    /// </summary>
    protected readonly ILegendSymbolStyleBuilder2 symbolStyleBuilder;
    public ILegendSymbolColorBuilder _colorBuilder { get; private set; }
    /// <summary>
    /// Taken from the legend item data at binding and passed as the default shape when the symbol
    /// definition is resolved.
    /// </summary>
    protected string symbolShape;
    protected double? symbolSize;

    public LegendSymbol(ILegendSymbolColorBuilder _colorBuilder = null, ILegendSymbolStyleBuilder2 _symbolStyleBuilder = null)
    {
        // A null argument falls back to the default builder, so both builders are non-null after
        // construction.
        this._colorBuilder = _colorBuilder != null ? _colorBuilder : LegendSymbolColorBuilder._defaultLegendSymbolColorBuilder();
        this.symbolStyleBuilder = _symbolStyleBuilder != null ? _symbolStyleBuilder : LegendSymbolStyleBuilder._defaultLegendSymbolStyleBuilder();
    }

    public virtual bool _showSymbol()
    {
        return true;
    }

    public ILegendItemView _legendItemView()
    {
        return this.legendItemView;
    }

    public IPlotDefinition2 _getPlotDefinition()
    {
        return this.plotDefinition;
    }

    public void _setPlotDefinition(IPlotDefinition2 plotDefinition)
    {
        this.plotDefinition = plotDefinition;
    }

    public void _bindLegendItem(ILegendItemView legendItemView)
    {
        this.legendItemView = legendItemView;
        this.symbolShape = legendItemView.Data._shape;
        this.symbolSize = legendItemView.Data.Size;

        // Each selection style starts empty and is merged twice: first with the plot area
        // definition's config, then with the legend plot definition's config.
        SelectionStyleOption selectedStyle = SelectionStyleOption._buildEmptySelectionStyleOption();
        StyleOptionMerger._mergeToInternalSelectionStyleOption(selectedStyle, legendItemView._getLegendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().selectedStyle);
        StyleOptionMerger._mergeToInternalSelectionStyleOption(selectedStyle, legendItemView._getLegendView()._getDefinition()._getPlotDefinition()._plotConfigOption.selectedStyle);
        SetSelectedStyle(selectedStyle);

        SelectionStyleOption unselectedStyle = SelectionStyleOption._buildEmptySelectionStyleOption();
        StyleOptionMerger._mergeToInternalSelectionStyleOption(unselectedStyle, legendItemView._getLegendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().unselectedStyle);
        StyleOptionMerger._mergeToInternalSelectionStyleOption(unselectedStyle, legendItemView._getLegendView()._getDefinition()._getPlotDefinition()._plotConfigOption.unselectedStyle);
        SetUnselectedStyle(unselectedStyle);

        // The data-point style is read from the current plot definition; if _setPlotDefinition has
        // not been called yet, this stores the empty default style.
        SetDataPointStyleOption(BuildDataPointStyleOption());
        this.textStyle = BuildTextStyle();
        // Called last, so overrides see the view, shape, size and every style already set.
        OnSymbolChanged();
    }

    /// <summary>
    /// Returns a size whose height is size times the base symbol size. The base starts from a
    /// configured value and is replaced by the plot style's symbolSize, then by the related point
    /// views' symbolSize when they set one. For example, size 2 with a point-view symbolSize of 5
    /// gives a height of 10. The width is the larger of the height times a configured factor and a
    /// configured minimum.
    /// </summary>
    public virtual ISize _measureSymbolSize(IRenderSurface context, double size)
    {
        double nonMagnifiedSize = ChartDataLoader.GetDoubleValue(36);
        // Rebuilt here rather than read from the field, so it reflects the plot definition set at
        // call time.
        IMarkerStyle dataPointStyleOption = BuildDataPointStyleOption();
        if (dataPointStyleOption != null)
        {
            if (dataPointStyleOption.symbolSize.HasValue)
            {
                nonMagnifiedSize = (double)dataPointStyleOption.symbolSize.Value;
            }
        }

        IMarkerStyle options = LegendTypeChecker._getRelatedPointViewsStyle(_legendItemView().Data._getSymbol());
        if (options != null)
        {
            if (options.symbolSize.HasValue)
            {
                nonMagnifiedSize = (double)options.symbolSize.Value;
            }
        }

        double magnifiedSize = size * nonMagnifiedSize;
        return new RegionSize(MathHelper.larger(magnifiedSize * ChartDataLoader.GetDoubleValue(42), ChartDataLoader.GetDoubleValue(43)), magnifiedSize);
    }

    public IMarkerStyle _getDataPointStyleOption()
    {
        return this.dataPointStyleOption;
    }

    private void SetDataPointStyleOption(IMarkerStyle a)
    {
        this.dataPointStyleOption = a;
    }

    public ISelectionStyleOption _getSelectedStyle()
    {
        return this.selectedStyle;
    }

    private void SetSelectedStyle(ISelectionStyleOption a)
    {
        this.selectedStyle = a;
    }

    public ISelectionStyleOption _getUnselectedStyle()
    {
        return this.unselectedStyle;
    }

    private void SetUnselectedStyle(ISelectionStyleOption a)
    {
        this.unselectedStyle = a;
    }

    public TextStyle _getTextStyle()
    {
        return this.textStyle;
    }

    protected virtual void OnSymbolChanged()
    {
    }

    private IMarkerStyle BuildDataPointStyleOption()
    {
        // With no plot definition, the empty default style is returned unmerged.
        ChartSeriesStyle dataPointStyleOption = ChartSeriesStyle._buildEmptyDataPointStyleOption();
        IMarkerStyle style = null;
        if (this._getPlotDefinition() != null)
        {
            style = _getPlotDefinition()._plotConfigOption.style;
            StyleOptionMerger._mergeDataPointStyleOption(dataPointStyleOption, style);
        }

        return dataPointStyleOption;
    }

    private TextStyle BuildTextStyle()
    {
        JsonElement? defaultFontFamily;
        defaultFontFamily = null;
        // Starts with no font family and layers three sources in order: the plot config's text
        // style, the plot area's text style, then the text style of the first data label whose
        // scope matches a fixed value.
        TextStyleOptions textStyle = new TextStyleOptions(defaultFontFamily, default(bool?));
        IPlotDefinition2 plotDefinition = _legendItemView()._getLegendView()._getDefinition()._getPlotDefinition();
        TextStyleMerger._mergeToInternalTextStyleOption(textStyle, plotDefinition._getDvConfigOption().textStyle);
        TextStyleMerger._mergeToInternalTextStyleOption(textStyle, _legendItemView()._getLegendView()._getPlotAreaView()._getDefinition()._plotAreaOption.textStyle);
        foreach (IDataLabelDefinition label in plotDefinition._dataLabelDefinitions())
        {
            if (label._getDataLabelOption().scope == TextResources.DecodeText("41,3526,10341,3648,10900,4751,13035,3812,10698,5407,13125,4238,11903,4504,11908,4707,12949,592,7406,4498,32903,3163,29507,9845,29842,2403,29747,22465,41,536,10868,2764,30931,2383,5559", 61370))
            {
                TextStyleMerger._mergeToInternalTextStyleOption(textStyle, label._getDataLabelOption().textStyle);
                // Only the first matching label is merged; later matches are ignored.
                break;
            }
        }

        return textStyle;
    }

    public virtual void render(IRenderSurface context, IRectangle box, IRenderState chartView)
    {
        // The style is rebuilt on every render, so it follows the current chart view state.
        IStyle2 legendSymbolStyle = symbolStyleBuilder._buildLegendSymbolStyle(this, chartView, true);
        ISymbolDefinition symbol = CreateSymbolDefinition();
        // When no symbol definition is found, nothing is drawn.
        if (symbol != null)
        {
            IRectangle symbolBox = ComputeSymbolBounds(box);
            symbol.createSymbol(symbolBox, legendSymbolStyle).render(context, chartView);
        }
    }

    /// <summary>
    /// Returns the shape from the stored data-point style, or null when the style or its shape is
    /// missing.
    /// </summary>
    protected string GetSymbolShape()
    {
        if (_getDataPointStyleOption() != null)
        {
            if (_getDataPointStyleOption().symbolShape != null)
            {
                return _getDataPointStyleOption().symbolShape;
            }
        }

        return null;
    }

    /// <summary>
    /// Finds the plot view whose definition is this same instance and returns the default shape of
    /// its first point view when that point is a marker. Matching views without a marker first
    /// point are skipped. If nothing qualifies, a fixed fallback string is returned.
    /// </summary>
    protected string ResolveDefaultShape(IPlotDefinition2 plotDefinition)
    {
        List<IChartPointView> pointViews = null;
        foreach (var plotView in _legendItemView()._getLegendView()._getPlotAreaView()._getPlotViews())
        {
            // Casting to object forces a reference comparison, so only the exact definition
            // instance matches.
            if ((object)plotView._getDefinition() != (object)plotDefinition)
            {
                continue;
            }

            pointViews = plotView._getPointViews();
            if (pointViews != null && pointViews.Count > 0)
            {
                var firstPointView = pointViews[0];
                if (firstPointView is IMarkerView)
                {
                    var dataPointView = firstPointView as IMarkerView;
                    var defaultShape = dataPointView._getDefaultShape();
                    return defaultShape;
                }
            }
        }

        return TextResources.DecodeText("", 60616);
    }

    /// <summary>
    /// Returns a square whose side is the smaller box dimension, centred along the longer one. For
    /// example, a box at Left 0 that is 100 wide and 40 high gives Left 30 and a 40 by 40 square.
    /// Only the clone is changed; box keeps its values.
    /// </summary>
    protected IRectangle ComputeSymbolBounds(IRectangle box)
    {
        var old = box;
        IRectangle box1 = old.clone();
        double legendMarkerSize = Math.Min(box.width, box.height);
        if (box.width > box.height)
        {
            box1.Left = box.Left + (box.width - box.height) / 2.0;
        }
        else if (box.height > box.width)
        {
            box1.Top = box.Top + (box.height - box.width) / 2.0;
        }

        box1.height = legendMarkerSize;
        box1.width = legendMarkerSize;
        return box1;
    }

    protected ISymbolDefinition CreateSymbolDefinition()
    {
        // Area legends use one fixed named symbol definition and skip shape resolution.
        if (LegendTypeChecker._isType(_legendItemView().Data._legend, LegendType.Area))
        {
            return SymbolDefinitionResolver.defaultSymbolDefinitionGetPolicy().getSymbolDefinitionWithName(_getPlotDefinition()._getSymbolDefinitionProviderList(), TextResources.DecodeText("3,1526,511,2317,3329,3153,1184,4808,13902,4039,13050,4172,15557,5152,14559,5614,12150,4257,15645,4767,13040,3629,12981,5167,12059", 62791));
        }

        var vv = _legendItemView().Data;
        // Only key-value legend data supplies a value; other data passes null.
        AggregateValue valueOfSymbol = vv is ILegendKeyValue ? (vv as ILegendKeyValue).value : null;
        string shape = GetSymbolShape();
        string defaultShape = this.symbolShape;
        // The result of ResolveDefaultShape is passed in the position the resolver calls
        // relatedFieldNamesOfShapeExpression.
        string relatedFieldNamesOfShapeExpression = ResolveDefaultShape(_getPlotDefinition());
        return SymbolDefinitionResolver.defaultSymbolDefinitionGetPolicy().getSymbolDefinition(_getPlotDefinition()._getSymbolDefinitionProviderList(), valueOfSymbol, shape, defaultShape, relatedFieldNamesOfShapeExpression);
    }
}
