/*
 * Declares the option contracts for a chart specification, with no logic of its own. IChartSpec is
 * the root: it ties together plots, an IChartConfig, IDataColumn data and a list of DataDefinition
 * transforms, and the other interfaces describe the nested pieces. Every interface declared here
 * extends IChartOption, so any piece can also be held through that common type, as
 * IPluginConfig.arguments does. Beside them sit string constants for XML element names and for
 * series and chart kinds, two delegates with optional trailing parameters, and RuleBinding, which
 * pairs an overlay rule with a data point. Several *Properties interfaces repeat property sets as
 * _get/_set method pairs.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// The fourth parameter defaults to default(T3), so a caller can invoke the delegate with three
    /// arguments. The missing one then arrives as null for reference types and as zero or false for
    /// value types.
    /// </summary>
    internal delegate void OptionalArgsAction<T0, T1, T2, T3>(T0 arg1, T1 arg2, T2 arg3, T3 arg4 = default(T3));

    /// <summary>
    /// Only the first argument is required; when the second is omitted, default(T1) is passed. T2
    /// is the return type, not a parameter.
    /// </summary>
    internal delegate T2 OptionalArgsFunc<T0, T1, T2>(T0 arg1, T1 arg2 = default(T1));

    /// <summary>
    /// Mutable value type with two public fields. Assigning a RuleBinding copies both fields, so
    /// setting a field on a copy leaves the original unchanged.
    /// </summary>
    internal struct RuleBinding
    {
        /// <summary>
        /// The overlay rule that the paired data point belongs to.
        /// </summary>
        public OverlayRule Rule;
        /// <summary>
        /// The series data point that goes with Rule; the two fields are read as one unit.
        /// </summary>
        public SeriesDataPoint RulePointInfo;
    }

    /// <summary>
    /// Holds a local element name and an XML namespace. Under XML namespace rules an element is
    /// identified only by the two together, so they must change as a pair.
    /// </summary>
    internal static class DVChartXml
    {
        public const string ElementName = "DVChart";
        /// <summary>
        /// Differs from ChartXml.Namespace, so elements named "DVChart" and "Chart" cannot be
        /// confused even when namespaces are compared.
        /// </summary>
        public const string Namespace = "http://reports.example/ActiveReports/reporting/2023/08/reportdefinition";
    }

    /// <summary>
    /// All eight names share one const declaration, and each value equals its field name. "Column"
    /// and "Bar" also appear in ChartTypeNames with the same text, so a string alone cannot tell
    /// which set it came from.
    /// </summary>
    internal static class SeriesKindNames
    {
        public const string Column = "Column", Bar = "Bar", Line = "Line", Shape = "Shape", Scatter = "Scatter", Area = "Area", Range = "Range", Polar = "Polar";
    }

    internal static class ChartTypeNames
    {
        /// <summary>
        /// Every field is a compile-time string constant. The value of SunBurst is "Sunburst", with
        /// a lowercase b, so text matching has to use the value, not the field name.
        /// </summary>
        public const string Stacked = "Stacked", PercentStacked = "PercentStacked", Plain = "Plain", EmptyPlain = "", Smooth = "Smooth",
                            Pie = "Pie", ExplodedPie = "ExplodedPie", Doughnut = "Doughnut", ExplodedDoughnut = "ExplodedDoughnut",
                            Funnel = "Funnel", Pyramid = "Pyramid",
                            Bubble = "Bubble", Candlestick = "Candlestick", Stock = "Stock",
                            Bar = "Bar", Column = "Column", BoxPlot = "BoxPlot", ErrorBar = "ErrorBar", Radar = "Radar", Map = "Map", TreeMap = "TreeMap", SunBurst = "Sunburst";
    }

    /// <summary>
    /// Same pattern as DVChartXml: an element name and a namespace that identify the element
    /// together. These fields are internal const, while DVChartXml's are public.
    /// </summary>
    internal static class ChartXml
    {
        internal const string ElementName = "Chart";
        internal const string Namespace = "http://reports.example/ActiveReports/reporting/ReportItems/Chart";
    }

    /// <summary>
    /// One aggregation step inside a group transform: Operation is applied to the column named by
    /// field, and the result is stored under outputAs.
    /// </summary>
    internal interface IAggregateOperation : IChartOption
    {
        GrapeCity.DataVisualization.Options.Aggregate Operation { get; set; }
        /// <summary>
        /// The @ prefix is C# verbatim-identifier syntax, so the property's name is simply "field".
        /// The same form recurs in other interfaces below.
        /// </summary>
        string @field { get; set; }
        string outputAs { get; set; }
    }

    /// <summary>
    /// Because it extends DataDefinition, a group transform can sit in IChartSpec.transform beside
    /// IBinTransform and ICalculateTransform. It rows by the groupby columns and computes every
    /// entry in aggregate.
    /// </summary>
    internal interface IGroupTransform : DataDefinition, IChartOption
    {
        System.Collections.Generic.List<IAggregateOperation> aggregate { get; set; }
        System.Collections.Generic.List<string> groupby { get; set; }
        IConcatOptions concat { get; set; }
    }

    /// <summary>
    /// Every member is non-nullable, so an implementation always reports a concrete mode, timing
    /// and easing.
    /// </summary>
    internal interface IAnimation : IChartOption
    {
        GrapeCity.DataVisualization.Options.AnimationMode mode { get; set; }
        double duration { get; set; }
        GrapeCity.DataVisualization.Options.AnimationEasing easing { get; set; }
        double startDelay { get; set; }
        double endDelay { get; set; }
        bool staggering { get; set; }
    }

    /// <summary>
    /// Base for the annotation labels ISizedLabel and IImageLabel. Here offset is a string, whereas
    /// ILabelPositionProperties returns its offset as a double.
    /// </summary>
    internal interface IAnnotation2 : ConditionOption, IChartOption
    {
        string offset { get; set; }
        BackgroundStyle style { get; set; }
        string label { get; set; }
        GrapeCity.DataVisualization.Options.Placement placement { get; set; }
        GrapeCity.DataVisualization.Options.AnnotationPosition position { get; set; }
        string pointPath { get; set; }
    }

    /// <summary>
    /// type has only a getter, so the implementing class fixes it; IAxis2 declares the same member
    /// with a setter.
    /// </summary>
    internal interface IAxisKind : IChartOption
    {
        GrapeCity.DataVisualization.Options.AxisType type { get; }
    }

    /// <summary>
    /// Most scalar settings are Nullable, so an implementation can report no value for them.
    /// majorGrid, minorGrid, groupGrid and axisPadding are not nullable and always hold a value.
    /// </summary>
    internal interface IAxis2 : IChartOption
    {
        GrapeCity.DataVisualization.Options.AxisType type { get; set; }
        /// <summary>
        /// The axis refers to plots by string, the same form ILayoutConfig.plots uses, instead of
        /// holding PlotOption2 objects.
        /// </summary>
        System.Collections.Generic.List<string> plots { get; set; }
        string title { get; set; }
        System.Nullable<GrapeCity.DataVisualization.Options.AxisPosition> position { get; set; }
        TooltipOption tooltip { get; set; }
        System.Collections.Generic.List<ITracker> trackers { get; set; }
        System.Nullable<GrapeCity.DataVisualization.Options.OverlappingLabels> overlappingLabels { get; set; }
        /// <summary>
        /// labels uses the AxisPosition enum, the same type as position, so label placement is
        /// stated as an axis position.
        /// </summary>
        System.Nullable<GrapeCity.DataVisualization.Options.AxisPosition> labels { get; set; }
        Dimension min { get; set; }
        Dimension max { get; set; }
        IFormat format { get; set; }
        IScaleOption scale { get; set; }
        System.Nullable<bool> percentage { get; set; }
        BackgroundStyle style { get; set; }
        TextStyle textStyle { get; set; }
        TextStyle hoverStyle { get; set; }
        ILabelStyleOption labelStyle { get; set; }
        ILabelStyleOption titleStyle { get; set; }
        IAxisBound majorUnit { get; set; }
        IAxisBound minorUnit { get; set; }
        System.Nullable<GrapeCity.DataVisualization.Options.DateMode> dateMode { get; set; }
        System.Nullable<GrapeCity.DataVisualization.Options.TickMark> majorTicks { get; set; }
        System.Nullable<GrapeCity.DataVisualization.Options.TickMark> minorTicks { get; set; }
        System.Nullable<double> majorTickSize { get; set; }
        System.Nullable<double> minorTickSize { get; set; }
        BackgroundStyle majorTickStyle { get; set; }
        BackgroundStyle minorTickStyle { get; set; }
        bool majorGrid { get; set; }
        bool minorGrid { get; set; }
        BackgroundStyle majorGridStyle { get; set; }
        BackgroundStyle minorGridStyle { get; set; }
        BackgroundStyle lineStyle { get; set; }
        System.Nullable<double> origin { get; set; }
        System.Nullable<bool> reversed { get; set; }
        /// <summary>
        /// Each entry is nullable, so the list can hold gaps next to set angles.
        /// </summary>
        System.Collections.Generic.List<System.Nullable<double>> labelAngle { get; set; }
        System.Nullable<bool> axisLine { get; set; }
        System.Nullable<double> logBase { get; set; }
        System.Nullable<GrapeCity.DataVisualization.Options.HAlign> labelAlignment { get; set; }
        Dimension width { get; set; }
        Dimension height { get; set; }
        Dimension maxWidth { get; set; }
        Dimension maxHeight { get; set; }
        System.Nullable<double> viewSize { get; set; }
        System.Nullable<bool> scrollbarVisible { get; set; }
        GrapeCity.DataVisualization.Options.TickMark groupGrid { get; set; }
        BackgroundStyle groupGridStyle { get; set; }
        System.Nullable<bool> useActualMax { get; set; }
        System.Nullable<bool> useActualMin { get; set; }
        System.Collections.Generic.List<OverlayRule> rules { get; set; }
        ILabelOption unitLabel { get; set; }
        double axisPadding { get; set; }
        System.Collections.Generic.List<string> labelTemplate { get; set; }
        System.Collections.Generic.List<IPluginConfig> plugins { get; set; }
        string name { get; set; }
    }

    /// <summary>
    /// Pairs a major or minor unit value with an optional DateMode; both members are nullable.
    /// </summary>
    internal interface IAxisBound : IChartOption
    {
        System.Nullable<double> value { get; set; }
        System.Nullable<GrapeCity.DataVisualization.Options.DateMode> dateMode { get; set; }
    }

    /// <summary>
    /// Through IFieldLabel it also carries field and label, so it sorts one column by an optional
    /// aggregate.
    /// </summary>
    internal interface IAggregateSort : IFieldLabel, IChartOption
    {
        System.Nullable<GrapeCity.DataVisualization.Options.Aggregate> aggregate { get; set; }
        ISortOrder sort { get; set; }
    }

    /// <summary>
    /// valueField and key are the same pair that ILegendItemProperties exposes through
    /// _getValueField and _getKey.
    /// </summary>
    internal interface IClusterBar : IChartOption
    {
        string valueField { get; set; }
        AggregateValue key { get; set; }
        System.Nullable<double> width { get; set; }
        string cluster { get; set; }
    }

    internal interface IStyledElement : ConditionOption, IChartOption
    {
        BackgroundStyle style { get; set; }
    }

    /// <summary>
    /// Used as IChartConfig.bar. The four size values are all nullable, while funnelType must
    /// always be set.
    /// </summary>
    internal interface IFunnelShape : IChartOption
    {
        System.Nullable<double> bottomWidth { get; set; }
        System.Nullable<double> topWidth { get; set; }
        System.Nullable<double> neckHeight { get; set; }
        System.Nullable<double> width { get; set; }
        System.Nullable<double> overlap { get; set; }
        ICornerRadius borderRadius { get; set; }
        GrapeCity.DataVisualization.Options.FunnelType funnelType { get; set; }
    }

    internal interface IBinSteps : IChartOption
    {
        System.Collections.Generic.List<double> steps { get; set; }
    }

    /// <summary>
    /// Another DataDefinition transform: it reads field, bins it by the steps list of bin, and
    /// writes the result to outputAs.
    /// </summary>
    internal interface IBinTransform : DataDefinition, IChartOption
    {
        IBinSteps bin { get; set; }
        string @field { get; set; }
        string outputAs { get; set; }
    }

    /// <summary>
    /// Holds two sets of four corners, one for the horizontal radius and one for the vertical
    /// radius.
    /// </summary>
    internal interface ICornerRadius : IChartOption
    {
        ICornerSet horizontalRadius { get; set; }
        ICornerSet verticalRadius { get; set; }
    }

    internal interface ICornerSet : IChartOption
    {
        Dimension topLeft { get; set; }
        Dimension topRight { get; set; }
        Dimension bottomRight { get; set; }
        Dimension bottomLeft { get; set; }
    }

    /// <summary>
    /// Extends BackgroundStyle with a backgroundColor given as IColorOption instead of a plain
    /// string.
    /// </summary>
    internal interface IBackgroundStyle : BackgroundStyle, IChartOption
    {
        IColorOption backgroundColor { get; set; }
    }

    /// <summary>
    /// The simplest transform: a calculate expression string whose result is stored under outputAs.
    /// </summary>
    internal interface ICalculateTransform : DataDefinition, IChartOption
    {
        string calculate { get; set; }
        string outputAs { get; set; }
    }

    /// <summary>
    /// Differs from IGroupSort by offering dateMode; both share excludeNulls and
    /// onlySortBeforeGrouping.
    /// </summary>
    internal interface ISortOptions : IFieldLabel, IChartOption
    {
        ISortOrder sort { get; set; }
        bool excludeNulls { get; set; }
        System.Nullable<GrapeCity.DataVisualization.Options.DateMode> dateMode { get; set; }
        bool onlySortBeforeGrouping { get; set; }
    }

    /// <summary>
    /// Combines field, label and an optional aggregate and sort with explicit CustomLegendItem
    /// entries.
    /// </summary>
    internal interface IGroupedItems : IFieldLabel, IChartOption
    {
        System.Nullable<GrapeCity.DataVisualization.Options.Aggregate> aggregate { get; set; }
        ISortOrder sort { get; set; }
        System.Collections.Generic.List<CustomLegendItem> items { get; set; }
    }

    /// <summary>
    /// Like IAxisKind, type is read-only, so it is fixed by the implementing class, for example
    /// IColorValue.
    /// </summary>
    internal interface IColorOption : IChartOption
    {
        GrapeCity.DataVisualization.Options.ColorOptionType type { get; }
    }

    /// <summary>
    /// Pairs an optional upper bound with a color given as IColorOption; IGradientStop uses a
    /// string color instead.
    /// </summary>
    internal interface IColorGradientStep : IChartOption
    {
        System.Nullable<double> to { get; set; }
        IColorOption color { get; set; }
    }

    internal interface IGradientStop : IChartOption
    {
        string color { get; set; }
        System.Nullable<double> stop { get; set; }
    }

    /// <summary>
    /// Pairs a ConcatType with a customArray of ints; IGroupTransform holds one through its concat
    /// member.
    /// </summary>
    internal interface IConcatOptions : IChartOption
    {
        GrapeCity.DataVisualization.Options.ConcatType type { get; set; }
        System.Collections.Generic.List<int> customArray { get; set; }
    }

    /// <summary>
    /// Both dvStyle and style are BackgroundStyle members, so they are two separate settings.
    /// Color, shapes, plot areas, legend, selection styling and plugins all hang from this one
    /// object.
    /// </summary>
    internal interface IChartConfig : IChartOption
    {
        IHeader header { get; set; }
        IFooter footer { get; set; }
        System.Collections.Generic.List<PaletteColor> palette { get; set; }
        System.Collections.Generic.List<ChartDataItem> shapes { get; set; }
        System.Collections.Generic.List<PlotAreaOption> plotAreas { get; set; }
        IPlotAreaLayout plotAreaLayout { get; set; }
        BackgroundStyle dvStyle { get; set; }
        ILegend2 legend { get; set; }
        GrapeCity.DataVisualization.Options.SelectionMode selectionMode { get; set; }
        ISelectionStyleOption selectedStyle { get; set; }
        ISelectionStyleOption unselectedStyle { get; set; }
        TextStyle selectedTextStyle { get; set; }
        TextStyle unselectedTextStyle { get; set; }
        BackgroundStyle style { get; set; }
        TextStyle textStyle { get; set; }
        IFunnelShape bar { get; set; }
        PaddingOption3 padding { get; set; }
        System.Collections.Generic.List<IPluginConfig> plugins { get; set; }
    }

    /// <summary>
    /// arguments is typed as IChartOption, so it can hold any option object declared here.
    /// </summary>
    internal interface IPluginConfig : IChartOption
    {
        string name { get; set; }
        string type { get; set; }
        IChartOption arguments { get; set; }
    }

    /// <summary>
    /// The smallest IFieldLabel extension: a field and label with an optional aggregate and no
    /// sort.
    /// </summary>
    internal interface IAggregateOnly : IFieldLabel, IChartOption
    {
        System.Nullable<GrapeCity.DataVisualization.Options.Aggregate> aggregate { get; set; }
    }

    internal interface IPaddingHolder : IChartOption
    {
        PaddingOption3 padding { get; set; }
    }

    /// <summary>
    /// Lists the plots, by string, that one layout entry arranges, together with a free-form
    /// layoutMode string.
    /// </summary>
    internal interface ILayoutConfig : IChartOption
    {
        System.Collections.Generic.List<string> plots { get; set; }
        string layoutMode { get; set; }
    }

    /// <summary>
    /// The color is a string, and the inherited type stays read-only.
    /// </summary>
    internal interface IColorValue : IColorOption, IChartOption
    {
        string color { get; set; }
    }

    /// <summary>
    /// period here is a nullable double, while IPolynomialTrend declares period as a nullable int.
    /// </summary>
    internal interface IMovingTrendline : TrendlineOption, ConditionOption, IChartOption
    {
        System.Nullable<double> period { get; set; }
    }

    /// <summary>
    /// Shared base of the data label interfaces below. ILabelProperties exposes the same six
    /// members as _get/_set methods with matching types.
    /// </summary>
    internal interface ILabelBase : IChartOption
    {
        string scope { get; set; }
        string template { get; set; }
        IFormat format { get; set; }
        GrapeCity.DataVisualization.Options.OverlappingLabels overlappingLabels { get; set; }
        BackgroundStyle style { get; set; }
        TextStyle textStyle { get; set; }
    }

    /// <summary>
    /// values is a List&lt;object&gt;, so entries can be any type; type and dateFormats describe
    /// how to read them.
    /// </summary>
    internal interface IDataColumn : IChartOption
    {
        string name { get; set; }
        string type { get; set; }
        System.Collections.Generic.List<object> values { get; set; }
        System.Collections.Generic.List<string> dateFormats { get; set; }
    }

    /// <summary>
    /// These sixteen members match IMarkerProperties' sixteen _get/_set pairs one to one, with the
    /// same types. Note the capital F in Fill. strokeWidth is IMargins here, while
    /// IShapeStyleProperties uses a nullable double for it.
    /// </summary>
    internal interface IMarkerStyle : IChartOption
    {
        System.Nullable<double> fillOpacity { get; set; }
        System.Nullable<double> strokeOpacity { get; set; }
        IColorOption Fill { get; set; }
        IColorOption backgroundColor { get; set; }
        IColorOption stroke { get; set; }
        IMargins strokeWidth { get; set; }
        string strokeDasharray { get; set; }
        string symbolShape { get; set; }
        System.Nullable<double> symbolOpacity { get; set; }
        System.Nullable<double> symbolStrokeOpacity { get; set; }
        IColorOption symbolFill { get; set; }
        IColorOption symbolStroke { get; set; }
        System.Nullable<double> symbolStrokeWidth { get; set; }
        string symbolStrokeDasharray { get; set; }
        System.Nullable<double> symbolSize { get; set; }
        ICornerRadius borderRadius { get; set; }
    }

    /// <summary>
    /// Unlike ISortOptions, it carries a Group value and no dateMode.
    /// </summary>
    internal interface IGroupSort : IFieldLabel, IChartOption
    {
        ISortOrder sort { get; set; }
        GrapeCity.DataVisualization.Options.Group group { get; set; }
        bool excludeNulls { get; set; }
        bool onlySortBeforeGrouping { get; set; }
    }

    /// <summary>
    /// Root of the specification. Its transform list is typed as DataDefinition, which is why
    /// IGroupTransform, IBinTransform and ICalculateTransform can all be placed in it.
    /// </summary>
    internal interface IChartSpec : IChartOption
    {
        System.Collections.Generic.List<PlotOption2> plots { get; set; }
        IChartConfig config { get; set; }
        System.Collections.Generic.List<IDataColumn> data { get; set; }
        System.Collections.Generic.List<DataDefinition> transform { get; set; }
    }

    /// <summary>
    /// width and height are required doubles here, whereas IImageLabel declares both as nullable.
    /// </summary>
    internal interface ISizedLabel : IAnnotation2, ConditionOption, IChartOption
    {
        double width { get; set; }
        double height { get; set; }
        System.Nullable<double> angle { get; set; }
    }

    /// <summary>
    /// Base of the field-based sort, group and aggregate interfaces; it supplies a column name plus
    /// a display label.
    /// </summary>
    internal interface IFieldLabel : IChartOption
    {
        string @field { get; set; }
        string label { get; set; }
    }

    internal interface IErrorBarConfig : ConditionOption, IChartOption
    {
        BackgroundStyle style { get; set; }
        string label { get; set; }
        bool endCap { get; set; }
        GrapeCity.DataVisualization.Options.ErrorBarErrorType errorType { get; set; }
        GrapeCity.DataVisualization.Options.ErrorBarDirection direction { get; set; }
        GrapeCity.DataVisualization.Options.ErrorBarOrientation orientation { get; set; }
        System.Nullable<double> value { get; set; }
        System.Collections.Generic.List<string> @field { get; set; }
        GrapeCity.DataVisualization.Options.DetailLevel detailLevel { get; set; }
        System.Collections.Generic.List<AggregateValue> detailKey { get; set; }
        System.Collections.Generic.List<IErrorValues> errorValues { get; set; }
        string errorField { get; set; }
        GrapeCity.DataVisualization.Options.Aggregate aggregate { get; set; }
    }

    /// <summary>
    /// Both sides are nullable, so either the positive or the negative amount can be left without a
    /// value.
    /// </summary>
    internal interface IErrorValues : IChartOption
    {
        System.Nullable<double> positive { get; set; }
        System.Nullable<double> negative { get; set; }
    }

    /// <summary>
    /// All three intervals are non-nullable doubles.
    /// </summary>
    internal interface IAxisIntervals : IChartOption
    {
        double majorTickInterval { get; set; }
        double minorTickInterval { get; set; }
        double labelInterval { get; set; }
    }

    /// <summary>
    /// intercept is nullable, and forecast is shared in form with IPolynomialTrend.
    /// </summary>
    internal interface IRegressionTrendline : TrendlineOption, ConditionOption, IChartOption
    {
        System.Nullable<double> intercept { get; set; }
        IForecastOption forecast { get; set; }
    }

    /// <summary>
    /// Redeclares field, label and aggregate itself, and takes a list of ISortOrder where the other
    /// sort interfaces hold a single one.
    /// </summary>
    internal interface IDetailSortField : IFieldAggregate, IChartOption
    {
        string @field { get; set; }
        string label { get; set; }
        System.Nullable<GrapeCity.DataVisualization.Options.Aggregate> aggregate { get; set; }
        bool excludeNulls { get; set; }
        System.Collections.Generic.List<ISortOrder> sort { get; set; }
    }

    /// <summary>
    /// Has exactly the same nine members as IHeader but shares no base interface with it, so a
    /// change to one does not reach the other.
    /// </summary>
    internal interface IFooter : IChartOption
    {
        string title { get; set; }
        Dimension height { get; set; }
        Dimension maxHeight { get; set; }
        PaddingOption3 padding { get; set; }
        GrapeCity.DataVisualization.Options.HAlign hAlign { get; set; }
        GrapeCity.DataVisualization.Options.VAlign vAlign { get; set; }
        BackgroundStyle style { get; set; }
        TextStyle textStyle { get; set; }
        Dimension width { get; set; }
    }

    internal interface IFormat : IChartOption
    {
        string type { get; set; }
        string value { get; set; }
    }

    /// <summary>
    /// order is a required int, while period is a nullable int.
    /// </summary>
    internal interface IPolynomialTrend : TrendlineOption, ConditionOption, IChartOption
    {
        System.Nullable<int> period { get; set; }
        int order { get; set; }
        IForecastOption forecast { get; set; }
    }

    /// <summary>
    /// Uses ILabelShapeInfo for shape, whereas ICalloutLabel uses ILabelShape. The two have the
    /// same members but are separate types.
    /// </summary>
    internal interface IDataLabelLayout : ILabelBase, IChartOption
    {
        GrapeCity.DataVisualization.Options.DataLabelAxisPlacement xPlacement { get; set; }
        GrapeCity.DataVisualization.Options.DataLabelAxisPlacement yPlacement { get; set; }
        GrapeCity.DataVisualization.Options.BELROVANPosition position { get; set; }
        GrapeCity.DataVisualization.Options.DataLabelAngleType angle { get; set; }
        GrapeCity.DataVisualization.Options.ConnectingLineType connectingLineType { get; set; }
        string offset { get; set; }
        ILabelShapeInfo shape { get; set; }
        BackgroundStyle connectingLineStyle { get; set; }
    }

    /// <summary>
    /// Also implements IAnnotationPlacementOption next to the ILabelBase members. Here shape is a
    /// nullable DataLabelShapeType enum, not a shape object.
    /// </summary>
    internal interface IPieDataLabel : ILabelBase, IChartOption, IAnnotationPlacementOption
    {
        string offset { get; set; }
        GrapeCity.DataVisualization.Options.Placement placement { get; set; }
        System.Nullable<GrapeCity.DataVisualization.Options.DataLabelShapeType> shape { get; set; }
        System.Nullable<double> angle { get; set; }
        System.Nullable<double> relativeAngle { get; set; }
        GrapeCity.DataVisualization.Options.AnnotationPosition position { get; set; }
        BackgroundStyle connectingLineStyle { get; set; }
    }

    internal interface ILabelShape : IChartOption
    {
        string content { get; set; }
        System.Collections.Generic.List<double> labelCenter { get; set; }
        System.Collections.Generic.List<double> shapeScale { get; set; }
    }

    /// <summary>
    /// A BackgroundStyle with two lengths added; ICalloutLabel uses it where the other labels use a
    /// plain BackgroundStyle.
    /// </summary>
    internal interface IConnectingLine : BackgroundStyle, IChartOption
    {
        double length { get; set; }
        double length2 { get; set; }
    }

    internal interface ICalloutLabel : ILabelBase, IChartOption
    {
        IConnectingLine connectingLineStyle { get; set; }
        bool hideOverlap { get; set; }
        ILabelShape shape { get; set; }
    }

    internal interface ILabelShapeInfo : IChartOption
    {
        string content { get; set; }
        System.Collections.Generic.List<double> labelCenter { get; set; }
        System.Collections.Generic.List<double> shapeScale { get; set; }
    }

    internal interface ISizeRange : IChartOption
    {
        double minSize { get; set; }
        double maxSize { get; set; }
    }

    /// <summary>
    /// hAlign uses SwapBarHAlign, unlike the HAlign used by IHeader and IFooter.
    /// </summary>
    internal interface IBarDataLabel : ILabelBase, IChartOption
    {
        GrapeCity.DataVisualization.Options.SwapBarHAlign hAlign { get; set; }
        GrapeCity.DataVisualization.Options.VAlign vAlign { get; set; }
        string offset { get; set; }
        System.Nullable<double> angle { get; set; }
        System.Nullable<GrapeCity.DataVisualization.Options.DataLabelShapeType> shape { get; set; }
        BackgroundStyle connectingLineStyle { get; set; }
    }

    internal interface IBoxLabel : ILabelBase, IChartOption
    {
        double minPaddingInside { get; set; }
        double paddingOutside { get; set; }
        BackgroundStyle connectingLineStyle { get; set; }
    }

    internal partial interface ILegend2 : IChartOption, ILayoutOptions
    {
        /// <summary>
        /// Layout members come from ILayoutOptions, while style is an IIconOption, not a
        /// BackgroundStyle.
        /// </summary>
        Margin margin { get; set; }
        System.Nullable<GrapeCity.DataVisualization.Chart.Orientation> orientation { get; set; }
        System.Nullable<GrapeCity.DataVisualization.Options.Position> titlePosition { get; set; }
        System.Nullable<bool> wrapping { get; set; }
        IIconOption style { get; set; }
        TextStyle textStyle { get; set; }
        TextStyle titleStyle { get; set; }
        TextStyle hoverStyle { get; set; }
        PaddingOption3 padding { get; set; }
        PaddingOption3 itemPadding { get; set; }
        Dimension itemSpace { get; set; }
        System.Nullable<GrapeCity.DataVisualization.Options.Position> labelPosition { get; set; }
    }

    internal interface IGradientStopPosition : IChartOption
    {
        GrapeCity.DataVisualization.Options.GradientPositionKeyword keyword { get; set; }
        double offset { get; set; }
    }

    internal interface IHeader : IChartOption
    {
        string title { get; set; }
        Dimension height { get; set; }
        Dimension maxHeight { get; set; }
        PaddingOption3 padding { get; set; }
        GrapeCity.DataVisualization.Options.HAlign hAlign { get; set; }
        GrapeCity.DataVisualization.Options.VAlign vAlign { get; set; }
        BackgroundStyle style { get; set; }
        TextStyle textStyle { get; set; }
        Dimension width { get; set; }
    }

    internal interface IScaledAnimation : IAnimation, IChartOption
    {
        Dimension scale { get; set; }
    }

    internal interface IImageLabel : IAnnotation2, ConditionOption, IChartOption
    {
        System.Nullable<double> width { get; set; }
        System.Nullable<double> height { get; set; }
        System.Nullable<double> angle { get; set; }
        string source { get; set; }
    }

    /// <summary>
    /// Exposes ILabelBase's six members as explicit _get/_set method pairs. Code working with this
    /// interface calls methods rather than using property syntax.
    /// </summary>
    internal interface ILabelProperties : IChartOption
    {
        string _getScope();
        void _setScope(string value);
        string _getTemplate();
        void _setTemplate(string value);
        IFormat _getFormat();
        void _setFormat(IFormat value);
        GrapeCity.DataVisualization.Options.OverlappingLabels _getOverlappingLabels();
        void _setOverlappingLabels(GrapeCity.DataVisualization.Options.OverlappingLabels value);
        BackgroundStyle _getStyle();
        void _setStyle(BackgroundStyle value);
        TextStyle _getTextStyle();
        void _setTextStyle(TextStyle value);
    }

    /// <summary>
    /// Method-pair form of IMarkerStyle. Each _getX returns the same type that _setX accepts.
    /// </summary>
    internal interface IMarkerProperties : IChartOption
    {
        System.Nullable<double> _getFillOpacity();
        void _setFillOpacity(System.Nullable<double> value);
        System.Nullable<double> _getStrokeOpacity();
        void _setStrokeOpacity(System.Nullable<double> value);
        IColorOption _getFill();
        void _setFill(IColorOption value);
        IColorOption _getBackgroundColor();
        void _setBackgroundColor(IColorOption value);
        IColorOption _getStroke();
        void _setStroke(IColorOption value);
        IMargins _getStrokeWidth();
        void _setStrokeWidth(IMargins value);
        string _getStrokeDasharray();
        void _setStrokeDasharray(string value);
        string _getSymbolShape();
        void _setSymbolShape(string value);
        System.Nullable<double> _getSymbolOpacity();
        void _setSymbolOpacity(System.Nullable<double> value);
        System.Nullable<double> _getSymbolStrokeOpacity();
        void _setSymbolStrokeOpacity(System.Nullable<double> value);
        IColorOption _getSymbolFill();
        void _setSymbolFill(IColorOption value);
        IColorOption _getSymbolStroke();
        void _setSymbolStroke(IColorOption value);
        System.Nullable<double> _getSymbolStrokeWidth();
        void _setSymbolStrokeWidth(System.Nullable<double> value);
        string _getSymbolStrokeDasharray();
        void _setSymbolStrokeDasharray(string value);
        System.Nullable<double> _getSymbolSize();
        void _setSymbolSize(System.Nullable<double> value);
        ICornerRadius _getBorderRadius();
        void _setBorderRadius(ICornerRadius value);
    }

    /// <summary>
    /// Adds positioning on top of ILabelProperties. _getOffset returns a double, although the
    /// annotation and data-label offset properties are strings.
    /// </summary>
    internal interface ILabelPositionProperties : ILabelProperties, IChartOption
    {
        System.Nullable<GrapeCity.DataVisualization.Options.TextPosition> _getPosition();
        void _setPosition(System.Nullable<GrapeCity.DataVisualization.Options.TextPosition> value);
        GrapeCity.DataVisualization.Options.Placement _getPlacement();
        void _setPlacement(GrapeCity.DataVisualization.Options.Placement value);
        double _getOffset();
        void _setOffset(double value);
        GrapeCity.DataVisualization.Options.LinePosition _getLinePosition();
        void _setLinePosition(GrapeCity.DataVisualization.Options.LinePosition value);
        System.Nullable<double> _getMaxWidth();
        void _setMaxWidth(System.Nullable<double> value);
        System.Nullable<double> _getAngle();
        void _setAngle(System.Nullable<double> value);
        BackgroundStyle _getConnectingLine();
        void _setConnectingLine(BackgroundStyle value);
    }

    /// <summary>
    /// Lists ILabelProperties again although ILabelPositionProperties already inherits it; the
    /// result is one set of members.
    /// </summary>
    internal interface IRankflowLabelProperties : ILabelPositionProperties, ILabelProperties, IChartOption
    {
        System.Nullable<double> _getWidth();
        void _setWidth(System.Nullable<double> value);
        System.Nullable<double> _getHeight();
        void _setHeight(System.Nullable<double> value);
        bool _getShowNullRankflowLabel();
        void _setShowNullRankflowLabel(bool value);
    }

    /// <summary>
    /// Adds only a boolean adorners pair to the marker method pairs.
    /// </summary>
    internal interface IAdornedProperties : IMarkerProperties, IChartOption
    {
        bool _getAdorners();
        void _setAdorners(bool value);
    }

    /// <summary>
    /// The valueField and key pair mirrors IClusterBar. _getSymbols is nullable, so it can also
    /// report no value.
    /// </summary>
    internal interface ILegendItemProperties : IMarkerProperties, IChartOption
    {
        string _getValueField();
        void _setValueField(string value);
        AggregateValue _getKey();
        void _setKey(AggregateValue value);
        System.Nullable<bool> _getSymbols();
        void _setSymbols(System.Nullable<bool> value);
    }

    /// <summary>
    /// A smaller style set than IMarkerProperties: six pairs with no symbol members, and stroke
    /// width as a nullable double instead of IMargins.
    /// </summary>
    internal interface IShapeStyleProperties : IChartOption
    {
        System.Nullable<double> _getFillOpacity();
        void _setFillOpacity(System.Nullable<double> value);
        System.Nullable<double> _getStrokeOpacity();
        void _setStrokeOpacity(System.Nullable<double> value);
        IColorOption _getStroke();
        void _setStroke(IColorOption value);
        System.Nullable<double> _getStrokeWidth();
        void _setStrokeWidth(System.Nullable<double> value);
        string _getStrokeDasharray();
        void _setStrokeDasharray(string value);
        IColorOption _getFill();
        void _setFill(IColorOption value);
    }
}
