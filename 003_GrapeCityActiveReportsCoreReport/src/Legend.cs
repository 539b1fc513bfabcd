/*
 * Describes legends and the base view contract. A builder creates a legend definition from a plot
 * definition, a field label, writable encodings and plugin config. Every definition variant
 * extends ILegendDescriptor, which reports legend type, visual type, label, format and sorting,
 * and whose _canMergeWith decides whether two descriptors combine. The variants add custom items,
 * data fields with an aggregate, value encodings, or numeric and bin field definitions. IView
 * gives the views that extend it a transform, visibility, z ordering, rendering and hit testing,
 * and each style interface adds one get/set pair for legend color, background, lightness, shape or
 * size.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    interface ILegendDefinitionBuilder : IInterfaceQuery
    {
        ILegendDefinition _buildLegendDefinition(IPlotDefinition2 plotDefinition, IFieldLabel label, IEncodingsDefinitionWritable encodings, IPluginConfig config);
    }
    interface ILegendDefinition : ILegendDescriptor, IChartPluginHost, IPlotDefinitionHost, EncodingDefinition
    {
        ILegend _createDataModel();
    }
    interface ICustomLegendDefinition : ILegendDefinition, ILegendDescriptor, IChartPluginHost, IPlotDefinitionHost, EncodingDefinition
    {
        List<CustomLegendItem> _getCustomLegendItems();
    }
    interface IDataFieldsLegend : ILegendDefinition, ILegendDescriptor, IChartPluginHost, IPlotDefinitionHost, EncodingDefinition
    {
        List<IDataFieldDefinition> _getDataFieldDefinitions();
        Aggregate _getAggregate();
    }
    interface IValueEncodedLegend : ILegendDefinition, ILegendDescriptor, IChartPluginHost, IPlotDefinitionHost, EncodingDefinition, IDataFieldsLegend
    {
        List<IValueEncoding> _valueEncodingDefinitions { get; }
        List<IDataFieldDefinition> _dataFieldDefinitions { get; }
    }
    interface INumericFieldDefinition : DataFieldBinding, ILegendDefinition, ILegendDescriptor, IChartPluginHost, IPlotDefinitionHost, EncodingDefinition, IAggregatedFieldEncoding
    {
        INumberDataFieldDefinition _getNumericFieldDefinition();
    }
    interface IBinFieldDefinition : DataFieldBinding, ILegendDefinition, ILegendDescriptor, IChartPluginHost, IPlotDefinitionHost, EncodingDefinition, IAggregatedFieldEncoding
    {
        IBinDataFieldDefinition _getBinFieldDefinition();
    }
    interface ILegendDescriptor : IChartPluginHost, IPlotDefinitionHost
    {
        LegendType _legendType { get; }
        LegendVisualType _legendVisualType { get; }
        string _label { get; }
        string _format { get; }
        ISortDefinition _sortDefinition { get; }
        LegendOption3 _getLegendOption();
        bool _canMergeWith(ILegendDescriptor other);
    }
    interface IView : IInterfaceQuery
    {
        IMatrix _transform { get; set; }
        bool _visible { get; set; }
        /// <summary>
        /// Views carry both a z level and a z index as ints; IRenderState keeps a current z level
        /// and a list of levels of the same type.
        /// </summary>
        int _zLevel { get; set; }
        int _zIndex { get; set; }
        IView _getOwnerView();
        bool _isVisible();
        void _render(IRenderSurface surface, IRenderState state);
        /// <summary>
        /// The point is passed together with an int of options and a predicate over
        /// PlotElementInfo, and a PlotElementInfo comes back.
        /// </summary>
        PlotElementInfo _hitTest(IPoint point, int options, IPredicate<PlotElementInfo> filter);
    }

    interface ILegendBackgroundStyle : IView, IInterfaceQuery
    {
        IColor _getLegendBackgroundColor();
        void _setLegendBackgroundColor(IColor color);
    }
    interface ILegendColorStyle : IView, IInterfaceQuery
    {
        IColor _getLegendColor();
        void _setLegendColor(IColor color);
    }
    interface ILegendLightnessStyle : IView, IInterfaceQuery
    {
        /// <summary>
        /// Lightness and size are double? on both the getter and the setter, unlike IArcView, so
        /// the types allow a null set here to be read back.
        /// </summary>
        double? _getLegendLightness();
        void _setLegendLightness(double? lightness);
    }
    interface ILegendShapeStyle : IView, IInterfaceQuery
    {
        string _getLegendShape();
        void _setLegendShape(string shape);
    }
    interface ILegendSizeStyle : IView, IInterfaceQuery
    {
        double? _getLegendSize();
        void _setLegendSize(double? size);
    }
    interface ILegendItemBuilder
    {
        /// <summary>
        /// Legend items are built from the items view together with an overlay view and are
        /// returned as base-class item models.
        /// </summary>
        List<LegendItemBase> _buildLegendItemDataModels(LegendItemsView itemsView, IOverlayViewBase overlayView);
    }
}
