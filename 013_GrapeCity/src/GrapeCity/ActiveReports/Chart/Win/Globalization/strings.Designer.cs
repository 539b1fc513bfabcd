namespace GrapeCity.ActiveReports.Chart.Win.Globalization;
using System;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
internal partial class strings {
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal strings() {
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager {
        get {
            if (object.ReferenceEquals(resourceMan, null)) {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(1674), typeof(strings).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture {
        get {
            return resourceCulture;
        }
        set {
            resourceCulture = value;
        }
    }
    
    internal static string GrandTotalSalesPerYear {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(1652), resourceCulture);
        }
    }
    
    internal static string SalesPerYear {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(1566), resourceCulture);
        }
    }
    
    internal static string SalesPerRegion {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(1595), resourceCulture);
        }
    }
    
    internal static string SalesPerMonth {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(1992), resourceCulture);
        }
    }
    
    internal static string Product {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(1947), resourceCulture);
        }
    }
    
    internal static string PerformanceImproved {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(1967), resourceCulture);
        }
    }
    
    internal static string FinancialReport {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(1912), resourceCulture);
        }
    }
    
    internal static string ChartDesignHint {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(1807), resourceCulture);
        }
    }
    
    internal static string SeriesItemDescription {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(222), resourceCulture);
        }
    }
    
    internal static string SeriesDescription {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(232), resourceCulture);
        }
    }
    
    internal static string SeriesActivities {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(179), resourceCulture);
        }
    }
    
    internal static string Labels {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(78), resourceCulture);
        }
    }
    
    internal static string Data {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(107), resourceCulture);
        }
    }
    
    internal static string Area {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(11), resourceCulture);
        }
    }
    
    internal static string Bubble {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(462), resourceCulture);
        }
    }
    
    internal static string Column3D {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(485), resourceCulture);
        }
    }
    
    internal static string Pie {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(397), resourceCulture);
        }
    }
    
    internal static string StackedColumn {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(420), resourceCulture);
        }
    }
    
    internal static string Common {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(320), resourceCulture);
        }
    }
    
    internal static string HighLow {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(382), resourceCulture);
        }
    }
    
    internal static string NumericScale {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(274), resourceCulture);
        }
    }
    
    internal static string TextScale {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(313), resourceCulture);
        }
    }
    
    internal static string MinGreaterThanOrEqualToMax {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(727), resourceCulture);
        }
    }
    
    internal static string MinLessThanOrEqualToZero {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(717), resourceCulture);
        }
    }
    
    internal static string MinGreaterThanOrEqualToZero {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(763), resourceCulture);
        }
    }
    
    internal static string MaxLessThanZero {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(657), resourceCulture);
        }
    }
    
    internal static string BandSizeGreaterThanRange {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(655), resourceCulture);
        }
    }
    
    internal static string BandSizeLessThanOrEqualToRange {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(675), resourceCulture);
        }
    }
    
    internal static string LargeScaleUnitLessThanSmallScaleUnit {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(576), resourceCulture);
        }
    }
    
    internal static string SmallScaleUnitGreaterThanLargeScaleUnit {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(612), resourceCulture);
        }
    }
    
    internal static string SmallScaleUnitMoreThanOrEqualsToZero {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(537), resourceCulture);
        }
    }
    
    internal static string SmallScaleUnitMoreThanZero {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(562), resourceCulture);
        }
    }
    
    internal static string InterlacedOffsetMoreThanOriginValue {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(978), resourceCulture);
        }
    }
    
    internal static string NoHolidays {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(996), resourceCulture);
        }
    }
    
    internal static string Decadal {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(902), resourceCulture);
        }
    }
    
    internal static string Fifths {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(938), resourceCulture);
        }
    }
    
    internal static string Days {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(888), resourceCulture);
        }
    }
    
    internal static string MaxGreaterThanZero {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(783), resourceCulture);
        }
    }
    
    internal static string MinMaxGreaterThanRange {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(813), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid6 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(3316), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid5 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(3220), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid3 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(3209), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid4 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(3235), resourceCulture);
        }
    }
    
    internal static string Default {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(3141), resourceCulture);
        }
    }
    
    internal static string BandIntervalenough {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(3199), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid1 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(3089), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid2 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(3072), resourceCulture);
        }
    }
    
    internal static string GapHighLowOvercrowding {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(3538), resourceCulture);
        }
    }
    
    internal static string GapNoGapException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(3566), resourceCulture);
        }
    }
    
    internal static string CandleChange {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(3505), resourceCulture);
        }
    }
    
    internal static string ThanOrEqual0 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(3394), resourceCulture);
        }
    }
    
    internal static string ThanValue {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(3427), resourceCulture);
        }
    }
    
    internal static string Than0 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(3390), resourceCulture);
        }
    }
    
    internal static string EmptyTextMessage {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(3787), resourceCulture);
        }
    }
    
    internal static string EmptyDataMessage {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(3716), resourceCulture);
        }
    }
    
    internal static string ArgumentOutOfRange {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(3669), resourceCulture);
        }
    }
    
    internal static string CannotFindLabelMessage {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(3686), resourceCulture);
        }
    }
    
    internal static string NoneValueAssign {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(3636), resourceCulture);
        }
    }
    
    internal static string ComparerException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(4056), resourceCulture);
        }
    }
    
    internal static string customlabelsexception {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(4091), resourceCulture);
        }
    }
    
    internal static string EmptyDataMessageException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(3978), resourceCulture);
        }
    }
    
    internal static string IndexOutOfRangeException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(3933), resourceCulture);
        }
    }
    
    internal static string InvalidSubtotalValueException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(3937), resourceCulture);
        }
    }
    
    internal static string NotSupportedException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(3903), resourceCulture);
        }
    }
    
    internal static string AddThenExpressionNullOrEmpty {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(2292), resourceCulture);
        }
    }
    
    internal static string AddThenExpressionInvalid {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(2176), resourceCulture);
        }
    }
    
    internal static string Exception_AddValuesExpressionNullOrEmpty {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(2126), resourceCulture);
        }
    }
    
    internal static string Exception_AddValuesExpressionInvalid {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(2063), resourceCulture);
        }
    }
    
    internal static string Exception_SubtotalNameAtLeastRegisterOne {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(2503), resourceCulture);
        }
    }
    
    internal static string Exception_SubtotalExpressionNullOrEmpty {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(2439), resourceCulture);
        }
    }
    
    internal static string Exception_SubtotalExpressionInvalid {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(2396), resourceCulture);
        }
    }
    
    internal static string Exception_SubtotalPositionInvalid {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(2323), resourceCulture);
        }
    }
    
    internal static string PercentageGreaterThanZero {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(2775), resourceCulture);
        }
    }
    
    internal static string ValuesGreaterThan100 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(2793), resourceCulture);
        }
    }
    
    internal static string PercentageGreaterThanThreeferChanges {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(2735), resourceCulture);
        }
    }
    
    internal static string CircularGroupException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(2669), resourceCulture);
        }
    }
    
    internal static string CannotFountGroupException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(2609), resourceCulture);
        }
    }
    
    internal static string SuperSmallArgumentInvalid {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(3071), resourceCulture);
        }
    }
    
    internal static string NumberGreaterThanZero {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(3004), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid7 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(2940), resourceCulture);
        }
    }
    
    internal static string ArgumentNull {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(2816), resourceCulture);
        }
    }
    
    internal static string ExceptionAreaSeriesByCategories {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(13523), resourceCulture);
        }
    }
    
    internal static string ExceptionBarSeriesByCategories {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(13565), resourceCulture);
        }
    }
    
    internal static string ExceptionIndexReleated1 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(13452), resourceCulture);
        }
    }
    
    internal static string ExceptionLineSeriesByCategories {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(13398), resourceCulture);
        }
    }
    
    internal static string ExceptionPieSeriesByCategories {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(13408), resourceCulture);
        }
    }
    
    internal static string ExceptionPointSeriesByCategories {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(13320), resourceCulture);
        }
    }
    
    internal static string ExceptionRadarSeriesByCategories {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(13355), resourceCulture);
        }
    }
    
    internal static string ExceptionYAxisScaledAndOscillatedMinMax {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(13813), resourceCulture);
        }
    }
    
    internal static string ExceptionDataPointCollectionMaxSpan {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(13719), resourceCulture);
        }
    }
    
    internal static string ExceptionHeightSpan {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(13751), resourceCulture);
        }
    }
    
    internal static string ExceptionIndexReleated2 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(13649), resourceCulture);
        }
    }
    
    internal static string ExceptionWidthSpan {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(13673), resourceCulture);
        }
    }
    
    internal static string ExceptionYAxisScaled {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(13612), resourceCulture);
        }
    }
    
    internal static string AddedNotNull {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(14074), resourceCulture);
        }
    }
    
    internal static string CircularGroup {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(14007), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid10 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(13918), resourceCulture);
        }
    }
    
    internal static string ArgumentNull2 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(13929), resourceCulture);
        }
    }
    
    internal static string ArgumentNull1 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(13874), resourceCulture);
        }
    }
    
    internal static string RadarChartException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(14296), resourceCulture);
        }
    }
    
    internal static string GraphElementMBException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(14309), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid9 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(14217), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid8 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(14168), resourceCulture);
        }
    }
    
    internal static string ArgumentNull3 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(14110), resourceCulture);
        }
    }
    
    internal static string CannotFindDataColumn {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(12504), resourceCulture);
        }
    }
    
    internal static string ValueErrorChart {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(12438), resourceCulture);
        }
    }
    
    internal static string ExceptionRTL {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(12460), resourceCulture);
        }
    }
    
    internal static string UnknownValueType {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(12408), resourceCulture);
        }
    }
    
    internal static string OperationFailed {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(12302), resourceCulture);
        }
    }
    
    internal static string UnknownType {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(12760), resourceCulture);
        }
    }
    
    internal static string NoExpression {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(12776), resourceCulture);
        }
    }
    
    internal static string ValueException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(12704), resourceCulture);
        }
    }
    
    internal static string NotSupportedType {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(12671), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(12545), resourceCulture);
        }
    }
    
    internal static string AxisParentNull {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(12588), resourceCulture);
        }
    }
    
    internal static string CoincidentType {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(13048), resourceCulture);
        }
    }
    
    internal static string IndexOutOfRange {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(12936), resourceCulture);
        }
    }
    
    internal static string InvalidCast {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(12889), resourceCulture);
        }
    }
    
    internal static string RadarAxisNeed {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(12903), resourceCulture);
        }
    }
    
    internal static string CannotResolveType {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(12849), resourceCulture);
        }
    }
    
    internal static string NoneChanges {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(13274), resourceCulture);
        }
    }
    
    internal static string OpenChanges {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(13291), resourceCulture);
        }
    }
    
    internal static string OperationNotSupported {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(13243), resourceCulture);
        }
    }
    
    internal static string EvaluationExceedsLimits {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(13123), resourceCulture);
        }
    }
    
    internal static string UnknownDataValueType {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(13082), resourceCulture);
        }
    }
    
    internal static string ErrorDuringEvaluation {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(13100), resourceCulture);
        }
    }
    
    internal static string AzimuthArgument {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(15603), resourceCulture);
        }
    }
    
    internal static string NoExpressionSpecified {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(15502), resourceCulture);
        }
    }
    
    internal static string CompareValueError {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(15441), resourceCulture);
        }
    }
    
    internal static string CanNotFindSeries {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(15463), resourceCulture);
        }
    }
    
    internal static string CanNotFindSeriesItem {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(15415), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid13 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(15810), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid12 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(15762), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid11 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(15780), resourceCulture);
        }
    }
    
    internal static string OnlyOneDesigner {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(15686), resourceCulture);
        }
    }
    
    internal static string NotExistType {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(15724), resourceCulture);
        }
    }
    
    internal static string ArgumentNull4 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(15627), resourceCulture);
        }
    }
    
    internal static string CannotDetermineAttachType {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16091), resourceCulture);
        }
    }
    
    internal static string ClipPartnerError {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16016), resourceCulture);
        }
    }
    
    internal static string CannotFindGraphElementPalette {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16033), resourceCulture);
        }
    }
    
    internal static string FirstLastSame {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(15997), resourceCulture);
        }
    }
    
    internal static string NumberOutRange {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(15883), resourceCulture);
        }
    }
    
    internal static string OverlapPartnerError {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16333), resourceCulture);
        }
    }
    
    internal static string PartnerError {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16286), resourceCulture);
        }
    }
    
    internal static string PartnerInvalid {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16317), resourceCulture);
        }
    }
    
    internal static string ReadOnlyCollection {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16210), resourceCulture);
        }
    }
    
    internal static string ReadonlyObject {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16202), resourceCulture);
        }
    }
    
    internal static string RenderPartnerError {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16233), resourceCulture);
        }
    }
    
    internal static string SetUntouchableType {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16137), resourceCulture);
        }
    }
    
    internal static string ValueOutOfRange {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16172), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid14 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(14577), resourceCulture);
        }
    }
    
    internal static string ArgumentNull5 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(14482), resourceCulture);
        }
    }
    
    internal static string CanNotFindGroup {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(14518), resourceCulture);
        }
    }
    
    internal static string ParamNumberInvalid {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(14425), resourceCulture);
        }
    }
    
    internal static string RenderWHException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(14458), resourceCulture);
        }
    }
    
    internal static string RenderingNoColumnException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(14338), resourceCulture);
        }
    }
    
    internal static string RenderingNoRowException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(14370), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid15 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(14787), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid17 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(14816), resourceCulture);
        }
    }
    
    internal static string CannotApplyAttributeMessage {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(14725), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid16 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(14778), resourceCulture);
        }
    }
    
    internal static string ParamIsNull {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(14660), resourceCulture);
        }
    }
    
    internal static string DataNotFoundMessage {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(14690), resourceCulture);
        }
    }
    
    internal static string UnknownTypeMessage {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(14631), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid19 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(15096), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid18 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(14985), resourceCulture);
        }
    }
    
    internal static string CannotChangeWhileRender {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(14919), resourceCulture);
        }
    }
    
    internal static string Exception_CannotfindPrototypeFrameWithOnlyRenderer {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(14955), resourceCulture);
        }
    }
    
    internal static string CannotCreatePrototypeFrame {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(14911), resourceCulture);
        }
    }
    
    internal static string RenderFitlerTypeInvalid {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(15309), resourceCulture);
        }
    }
    
    internal static string SmallArgumentInvalide {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(15255), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidException1 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(15269), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidException2 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(15216), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(15109), resourceCulture);
        }
    }
    
    internal static string CanNotSetValue {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(9430), resourceCulture);
        }
    }
    
    internal static string CanNotFindChart {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(9468), resourceCulture);
        }
    }
    
    internal static string CanNotFindTypeSeries {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(9351), resourceCulture);
        }
    }
    
    internal static string CollectionReadOnly {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(9385), resourceCulture);
        }
    }
    
    internal static string DepthNotGreaterThanZero {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(9342), resourceCulture);
        }
    }
    
    internal static string expressionNullOrEmpty {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(9221), resourceCulture);
        }
    }
    
    internal static string FieldNullOrEmpty {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(9263), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid22 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(9713), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid21 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(9649), resourceCulture);
        }
    }
    
    internal static string GroupingHasMoreThanOneParentException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(9545), resourceCulture);
        }
    }
    
    internal static string GroupingNotHierarchicalException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(9503), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid24 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(9936), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid23 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(9964), resourceCulture);
        }
    }
    
    internal static string ArgumentNull6 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(9907), resourceCulture);
        }
    }
    
    internal static string AxisLimitException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(9800), resourceCulture);
        }
    }
    
    internal static string MinimumValueArgumentException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(9757), resourceCulture);
        }
    }
    
    internal static string MinRangeLessThanMax {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(9771), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid25 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(10210), resourceCulture);
        }
    }
    
    internal static string ArgumentNull10 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(10162), resourceCulture);
        }
    }
    
    internal static string ArgumentNull8 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(10051), resourceCulture);
        }
    }
    
    internal static string ArgumentNull9 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(10091), resourceCulture);
        }
    }
    
    internal static string ArgumentNull7 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(10028), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidD {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(8444), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidH {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(8334), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidL {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(8286), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidGTR {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(8298), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidE {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(8251), resourceCulture);
        }
    }
    
    internal static string DirectorMakeChange {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(8699), resourceCulture);
        }
    }
    
    internal static string MaxvalvelValueOutOfRange {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(8586), resourceCulture);
        }
    }
    
    internal static string invalidGroup {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(8535), resourceCulture);
        }
    }
    
    internal static string ExceptionNullValue {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(8573), resourceCulture);
        }
    }
    
    internal static string DataRowNotFound {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(8479), resourceCulture);
        }
    }
    
    internal static string ConstructorNullArguments {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(8485), resourceCulture);
        }
    }
    
    internal static string AggregationTooMuch {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(8910), resourceCulture);
        }
    }
    
    internal static string CannotFindPosibleTimeValue {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(8849), resourceCulture);
        }
    }
    
    internal static string DataTooMuch {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(8891), resourceCulture);
        }
    }
    
    internal static string DimeTooMuch {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(8770), resourceCulture);
        }
    }
    
    internal static string NoneDataSource {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(8811), resourceCulture);
        }
    }
    
    internal static string SeriesTooMuch {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(8756), resourceCulture);
        }
    }
    
    internal static string UnknownRenderingError {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(9177), resourceCulture);
        }
    }
    
    internal static string ArgumentNull12 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(9111), resourceCulture);
        }
    }
    
    internal static string PaletteIsNull {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(9147), resourceCulture);
        }
    }
    
    internal static string ArgumentNull11 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(9079), resourceCulture);
        }
    }
    
    internal static string InvalidStacking {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(8967), resourceCulture);
        }
    }
    
    internal static string PaletteColorIsNull {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(9007), resourceCulture);
        }
    }
    
    internal static string UnexpectedException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(11495), resourceCulture);
        }
    }
    
    internal static string UnknownType1 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(11452), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid20 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(11340), resourceCulture);
        }
    }
    
    internal static string CannotFindCalendar {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(11289), resourceCulture);
        }
    }
    
    internal static string CanOnlyAssignOnce {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(11732), resourceCulture);
        }
    }
    
    internal static string ArgumentNull13 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(11670), resourceCulture);
        }
    }
    
    internal static string ArgumentNull17 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(11685), resourceCulture);
        }
    }
    
    internal static string ExpressionNullOrEmpty {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(11599), resourceCulture);
        }
    }
    
    internal static string InvalidFormat {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(11548), resourceCulture);
        }
    }
    
    internal static string ArgumentNull14 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(11565), resourceCulture);
        }
    }
    
    internal static string UnknownType2 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(11982), resourceCulture);
        }
    }
    
    internal static string CannotFindGroupingLabelWidth {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(11909), resourceCulture);
        }
    }
    
    internal static string CannotConvertScaleValueToYValue {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(11858), resourceCulture);
        }
    }
    
    internal static string CannotFindPointValue {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(11873), resourceCulture);
        }
    }
    
    internal static string Exception_CollectionReadonly {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(11785), resourceCulture);
        }
    }
    
    internal static string UnsupportedAggregationMethod {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(12230), resourceCulture);
        }
    }
    
    internal static string CannotFindScaleValue {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(12180), resourceCulture);
        }
    }
    
    internal static string XScaleTypeANotSame {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(12197), resourceCulture);
        }
    }
    
    internal static string YScaleTypeNotSame {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(12144), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid26 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(12046), resourceCulture);
        }
    }
    
    internal static string ArgumentOutOfRange3 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(10444), resourceCulture);
        }
    }
    
    internal static string ArgumentOutOfRange2 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(10395), resourceCulture);
        }
    }
    
    internal static string TicksOverlap {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(10333), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid27 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(10262), resourceCulture);
        }
    }
    
    internal static string ArgumentOutOfRange1 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(10277), resourceCulture);
        }
    }
    
    internal static string ChartRenderException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(10750), resourceCulture);
        }
    }
    
    internal static string ArgumentNull15 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(10563), resourceCulture);
        }
    }
    
    internal static string ScaleMaxValueMarkNotEqualsScaleMinMarkValue {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(10676), resourceCulture);
        }
    }
    
    internal static string CannotFindFontException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(10518), resourceCulture);
        }
    }
    
    internal static string PaletteCannotNull {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(10556), resourceCulture);
        }
    }
    
    internal static string NoParentException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(10973), resourceCulture);
        }
    }
    
    internal static string ItemGreaterThanZero {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(11006), resourceCulture);
        }
    }
    
    internal static string ItemGreaterThanOrEqualZero {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(10885), resourceCulture);
        }
    }
    
    internal static string MustBeLocalEditorPart {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(10920), resourceCulture);
        }
    }
    
    internal static string NotWellDefined {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(10877), resourceCulture);
        }
    }
    
    internal static string NoException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(10752), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid30 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(11216), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid31 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(11236), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid32 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(11151), resourceCulture);
        }
    }
    
    internal static string UnknownIntervalType {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(11177), resourceCulture);
        }
    }
    
    internal static string Exception_AreaArrangeException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(11072), resourceCulture);
        }
    }
    
    internal static string Exception_AreaOutOfRange {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(11130), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid28 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(11027), resourceCulture);
        }
    }
    
    internal static string CannotFindLabelValue {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(11061), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid29 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(11054), resourceCulture);
        }
    }
    
    internal static string WinAndWindowsNotMutuallyExclusive {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21701), resourceCulture);
        }
    }
    
    internal static string WindowsAndNoneMutuallyExclusive {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21728), resourceCulture);
        }
    }
    
    internal static string WinAndNoneMutuallyExclusive {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21640), resourceCulture);
        }
    }
    
    internal static string MutuallyExclusiveAny {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21677), resourceCulture);
        }
    }
    
    internal static string WinAndCreditMutuallyExclusive {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21616), resourceCulture);
        }
    }
    
    internal static string WindowsAndCreditMutuallyExclusive {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21533), resourceCulture);
        }
    }
    
    internal static string RepeatWeekInYear {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21543), resourceCulture);
        }
    }
    
    internal static string NegativeWeeksException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21964), resourceCulture);
        }
    }
    
    internal static string DayInMonthRepeatCountException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21986), resourceCulture);
        }
    }
    
    internal static string NotMatchTimeUnitException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21888), resourceCulture);
        }
    }
    
    internal static string AxisNotAssignScaleYException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21944), resourceCulture);
        }
    }
    
    internal static string ArgumentNull16 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21840), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidException3 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21877), resourceCulture);
        }
    }
    
    internal static string OutOfRange {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21778), resourceCulture);
        }
    }
    
    internal static string VaryingWeekInWeekCountException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21812), resourceCulture);
        }
    }
    
    internal static string ArgumentNull19 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21805), resourceCulture);
        }
    }
    
    internal static string GroupingHasNoParentException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22210), resourceCulture);
        }
    }
    
    internal static string InvalidScaleException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22246), resourceCulture);
        }
    }
    
    internal static string ArgumentNull18 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22162), resourceCulture);
        }
    }
    
    internal static string LabelParentNull {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22157), resourceCulture);
        }
    }
    
    internal static string MoveMinusOne {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22183), resourceCulture);
        }
    }
    
    internal static string MoveNotCurrent {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22108), resourceCulture);
        }
    }
    
    internal static string NotAllCalendarInWeek {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22089), resourceCulture);
        }
    }
    
    internal static string NotExist {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22126), resourceCulture);
        }
    }
    
    internal static string MiddleNotEmptyException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22022), resourceCulture);
        }
    }
    
    internal static string MinZeroException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22072), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid33 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22481), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid34 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22474), resourceCulture);
        }
    }
    
    internal static string ArgumentNull21 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22508), resourceCulture);
        }
    }
    
    internal static string Exception_ConsistentDimensionCount {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22413), resourceCulture);
        }
    }
    
    internal static string Exception_GroupRenderException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22445), resourceCulture);
        }
    }
    
    internal static string Exception_InParameter {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22342), resourceCulture);
        }
    }
    
    internal static string ArgumentNull20 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22392), resourceCulture);
        }
    }
    
    internal static string NotSupportedParameterType {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22322), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid37 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20702), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid36 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20730), resourceCulture);
        }
    }
    
    internal static string CannotFindReportItemName {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20621), resourceCulture);
        }
    }
    
    internal static string CurrentZeroException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20655), resourceCulture);
        }
    }
    
    internal static string InvalidReportItemName {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20557), resourceCulture);
        }
    }
    
    internal static string MustBeFullPath {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20600), resourceCulture);
        }
    }
    
    internal static string NoMiddlePointException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20504), resourceCulture);
        }
    }
    
    internal static string NotFind {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20528), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid35 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20952), resourceCulture);
        }
    }
    
    internal static string ArgumentNull22 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20980), resourceCulture);
        }
    }
    
    internal static string BackFrameDisplayedException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20971), resourceCulture);
        }
    }
    
    internal static string CannotChangeWhenContainsData {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20879), resourceCulture);
        }
    }
    
    internal static string Exception_Candel {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20823), resourceCulture);
        }
    }
    
    internal static string FrameNotInitException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20810), resourceCulture);
        }
    }
    
    internal static string HatchStyleNotSupported {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20753), resourceCulture);
        }
    }
    
    internal static string InnerPlot {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20784), resourceCulture);
        }
    }
    
    internal static string ArgumentNull23 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21206), resourceCulture);
        }
    }
    
    internal static string CanotAssignLessThanMin {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21196), resourceCulture);
        }
    }
    
    internal static string ChartFrameColorNotValidOpacityException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21230), resourceCulture);
        }
    }
    
    internal static string DiagonalNotSameException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21147), resourceCulture);
        }
    }
    
    internal static string CanotAssignGreaterThanMaxLabelStyle {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21159), resourceCulture);
        }
    }
    
    internal static string ArgumentNull24 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21081), resourceCulture);
        }
    }
    
    internal static string ArgumentNull25 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21101), resourceCulture);
        }
    }
    
    internal static string ArgumentNull26 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21043), resourceCulture);
        }
    }
    
    internal static string LabelFieldException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21033), resourceCulture);
        }
    }
    
    internal static string MustSpecifyWeekCountWhenChanging {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21490), resourceCulture);
        }
    }
    
    internal static string OffArgumentLess0 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21480), resourceCulture);
        }
    }
    
    internal static string ProcessingLimitsExceeded {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21437), resourceCulture);
        }
    }
    
    internal static string ChartRenderParameterNotInt {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21333), resourceCulture);
        }
    }
    
    internal static string ChartRenderParameterNotDateTime {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21366), resourceCulture);
        }
    }
    
    internal static string ChartRenderParameterNotString {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21356), resourceCulture);
        }
    }
    
    internal static string RenderFilterCannotNull {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21251), resourceCulture);
        }
    }
    
    internal static string RotateErrorMessage {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(21304), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid41 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23769), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid38 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23797), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid40 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23698), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid39 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23735), resourceCulture);
        }
    }
    
    internal static string CanotEvenlySpacing {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23646), resourceCulture);
        }
    }
    
    internal static string FormatterIsNull {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23626), resourceCulture);
        }
    }
    
    internal static string ItemSizeGreaterThanRange {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23571), resourceCulture);
        }
    }
    
    internal static string LargeUnitandSmallUnitException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23584), resourceCulture);
        }
    }
    
    internal static string ModelElementException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24030), resourceCulture);
        }
    }
    
    internal static string ModelParentNullException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24056), resourceCulture);
        }
    }
    
    internal static string OneNotPosbile {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23936), resourceCulture);
        }
    }
    
    internal static string Exception_ParentNull {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23974), resourceCulture);
        }
    }
    
    internal static string RenderBulb {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23873), resourceCulture);
        }
    }
    
    internal static string RepeatCount {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23828), resourceCulture);
        }
    }
    
    internal static string RenderRelativeStep {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23809), resourceCulture);
        }
    }
    
    internal static string RunOut {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23842), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidException5 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24281), resourceCulture);
        }
    }
    
    internal static string CutStateMachineException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24316), resourceCulture);
        }
    }
    
    internal static string LongDateMnthYr {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24196), resourceCulture);
        }
    }
    
    internal static string RenderDaySpacing {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24254), resourceCulture);
        }
    }
    
    internal static string RenderMonthSpacing {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24180), resourceCulture);
        }
    }
    
    internal static string RenderWeekSpacing {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24168), resourceCulture);
        }
    }
    
    internal static string RenderTimeSpecialCase {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24124), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidException4 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24530), resourceCulture);
        }
    }
    
    internal static string SeriesConnot3D {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24570), resourceCulture);
        }
    }
    
    internal static string ItemCannotBeTrue {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24466), resourceCulture);
        }
    }
    
    internal static string ItemMustBeGreaterThan1 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24499), resourceCulture);
        }
    }
    
    internal static string ItemMustBeGreaterThanOrEqual0 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24491), resourceCulture);
        }
    }
    
    internal static string ItemMustBeTrue {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24433), resourceCulture);
        }
    }
    
    internal static string ItemParentIsNull {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24326), resourceCulture);
        }
    }
    
    internal static string RenderCanNotNull {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24367), resourceCulture);
        }
    }
    
    internal static string SizeOutOfRange {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22783), resourceCulture);
        }
    }
    
    internal static string SizeTooSmall {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22660), resourceCulture);
        }
    }
    
    internal static string StringNotFindException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22711), resourceCulture);
        }
    }
    
    internal static string StringNotFindException2 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22611), resourceCulture);
        }
    }
    
    internal static string StroShowExcetion {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22605), resourceCulture);
        }
    }
    
    internal static string TimeArgument {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22556), resourceCulture);
        }
    }
    
    internal static string TitleCannotNull {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22561), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid42 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22982), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid44 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23035), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid46 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22920), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid45 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22947), resourceCulture);
        }
    }
    
    internal static string CannotGetValue {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22859), resourceCulture);
        }
    }
    
    internal static string NoneDataMessage {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22802), resourceCulture);
        }
    }
    
    internal static string NullException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(22795), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidException6 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23257), resourceCulture);
        }
    }
    
    internal static string MinMoreThanMax {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23287), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidException7 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23199), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidException8 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23216), resourceCulture);
        }
    }
    
    internal static string CrashInfo {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23129), resourceCulture);
        }
    }
    
    internal static string CannotFindElementType {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23155), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid43 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23043), resourceCulture);
        }
    }
    
    internal static string LabelCanNotNullException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23076), resourceCulture);
        }
    }
    
    internal static string ScaleMajorTooMuch {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23502), resourceCulture);
        }
    }
    
    internal static string ScaleMinorTooMuch {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23520), resourceCulture);
        }
    }
    
    internal static string ScaleTooMuch {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23450), resourceCulture);
        }
    }
    
    internal static string ScreenTooSmallNotEnoughAxisValueTicks {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23463), resourceCulture);
        }
    }
    
    internal static string StateMachineException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23384), resourceCulture);
        }
    }
    
    internal static string TimeIsNotGreater {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23417), resourceCulture);
        }
    }
    
    internal static string InnerAnchorErrorWhenContains {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23310), resourceCulture);
        }
    }
    
    internal static string OutAnchorErrorWhenContains {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(23342), resourceCulture);
        }
    }
    
    internal static string NotSupportedPrimitiveSeriesForExponential {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17602), resourceCulture);
        }
    }
    
    internal static string NotSupportedPrimitiveSeriesForLine {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17559), resourceCulture);
        }
    }
    
    internal static string CircularError {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17585), resourceCulture);
        }
    }
    
    internal static string NullRepeat {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17495), resourceCulture);
        }
    }
    
    internal static string CanNotFindEaErrorPos {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17529), resourceCulture);
        }
    }
    
    internal static string ErrorNotSupportedAxisCategory {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17439), resourceCulture);
        }
    }
    
    internal static string ErrorWhenCalculateAxisValue {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17464), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid52 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17857), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid54 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17895), resourceCulture);
        }
    }
    
    internal static string ArgumentNegativeValue {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17793), resourceCulture);
        }
    }
    
    internal static string ArgumentPositiveValue {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17748), resourceCulture);
        }
    }
    
    internal static string ArgumentNull27 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17780), resourceCulture);
        }
    }
    
    internal static string ArgumentNull29 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17775), resourceCulture);
        }
    }
    
    internal static string UnknownGraphElementType {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17700), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid48 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18142), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid47 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18173), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid49 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18048), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid50 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18083), resourceCulture);
        }
    }
    
    internal static string Equal {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17992), resourceCulture);
        }
    }
    
    internal static string NotEqual {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17950), resourceCulture);
        }
    }
    
    internal static string IllegalMovement {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17968), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid53 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18390), resourceCulture);
        }
    }
    
    internal static string ArgumentNull28 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18424), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid51 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18334), resourceCulture);
        }
    }
    
    internal static string NotYetImplement {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18354), resourceCulture);
        }
    }
    
    internal static string CanFindCurrentType {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18244), resourceCulture);
        }
    }
    
    internal static string GroupPointerCannotCalculated {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18296), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidMAHVERTICAL {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18180), resourceCulture);
        }
    }
    
    internal static string Exception_NotInited {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18233), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid55 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16586), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid56 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16621), resourceCulture);
        }
    }
    
    internal static string ArgumentNull32 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16524), resourceCulture);
        }
    }
    
    internal static string ArgumentNull30 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16468), resourceCulture);
        }
    }
    
    internal static string ArgumentNull31 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16457), resourceCulture);
        }
    }
    
    internal static string CannotFindSeriesData {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16490), resourceCulture);
        }
    }
    
    internal static string CanotFindSource {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16445), resourceCulture);
        }
    }
    
    internal static string CoordinateMissMatch {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16837), resourceCulture);
        }
    }
    
    internal static string ErrorWhenCalculateGroupCenter {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16866), resourceCulture);
        }
    }
    
    internal static string ExceptionEmptyDataMessage {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16824), resourceCulture);
        }
    }
    
    internal static string ExceptionNotSettingDisplay {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16731), resourceCulture);
        }
    }
    
    internal static string GroupPointerOffSpan {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16738), resourceCulture);
        }
    }
    
    internal static string SegmentOffSpan {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16700), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid57 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17112), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidGreaterThanOne {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17052), resourceCulture);
        }
    }
    
    internal static string ArgumentOutOfRange4 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17084), resourceCulture);
        }
    }
    
    internal static string ArgumentOutOfRange5 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16970), resourceCulture);
        }
    }
    
    internal static string ClipTopOutOfUpper {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16995), resourceCulture);
        }
    }
    
    internal static string ContourCloseToZero {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(16947), resourceCulture);
        }
    }
    
    internal static string DataTypeConflict {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17364), resourceCulture);
        }
    }
    
    internal static string DataTypeNotSupport {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17405), resourceCulture);
        }
    }
    
    internal static string DimensionValueNotString {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17284), resourceCulture);
        }
    }
    
    internal static string ErrorArgumentCount {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17324), resourceCulture);
        }
    }
    
    internal static string ErrorCheckVSpan {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17229), resourceCulture);
        }
    }
    
    internal static string ErrorNotEnoughtCell {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17156), resourceCulture);
        }
    }
    
    internal static string ErrorValue {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(17189), resourceCulture);
        }
    }
    
    internal static string ArgumentRange {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(19675), resourceCulture);
        }
    }
    
    internal static string ArgumentNull33 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(19682), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid59 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(19611), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid58 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(19641), resourceCulture);
        }
    }
    
    internal static string ExceptionGetDataNeedPointerVIsGreaterThanOne {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(19548), resourceCulture);
        }
    }
    
    internal static string ExceptionIllegalDataPointHalfspace {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(19554), resourceCulture);
        }
    }
    
    internal static string ExceptionInvalidParameterCount {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(19459), resourceCulture);
        }
    }
    
    internal static string FirstLastSameNormal {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(19905), resourceCulture);
        }
    }
    
    internal static string HalfspacePointerRequireTwoData {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(19942), resourceCulture);
        }
    }
    
    internal static string InfArgument {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(19866), resourceCulture);
        }
    }
    
    internal static string LackParameter {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(19882), resourceCulture);
        }
    }
    
    internal static string MissingInitialEngineContext {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(19790), resourceCulture);
        }
    }
    
    internal static string NoThreshold {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(19721), resourceCulture);
        }
    }
    
    internal static string NotSameCountPointer {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20178), resourceCulture);
        }
    }
    
    internal static string NotSameInitialEngineContext {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20215), resourceCulture);
        }
    }
    
    internal static string ObjectSideOfPointer {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20112), resourceCulture);
        }
    }
    
    internal static string OutOfError {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20158), resourceCulture);
        }
    }
    
    internal static string OutOfRange4 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20036), resourceCulture);
        }
    }
    
    internal static string OutOfRange3 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20090), resourceCulture);
        }
    }
    
    internal static string OutOfRange2 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(19985), resourceCulture);
        }
    }
    
    internal static string OutOfRange1 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(19976), resourceCulture);
        }
    }
    
    internal static string PointNodeFilterMustContainsColumnLine {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20013), resourceCulture);
        }
    }
    
    internal static string PointerValueError {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20420), resourceCulture);
        }
    }
    
    internal static string RankFilterMustContainsColumnLine {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20449), resourceCulture);
        }
    }
    
    internal static string RequireCountSame {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20376), resourceCulture);
        }
    }
    
    internal static string RequireFinitePointer {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20413), resourceCulture);
        }
    }
    
    internal static string RequireInitialValueChart {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20317), resourceCulture);
        }
    }
    
    internal static string RequireMorePointer {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20337), resourceCulture);
        }
    }
    
    internal static string RequireSystemFunction {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20247), resourceCulture);
        }
    }
    
    internal static string RequireUserFunction {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20277), resourceCulture);
        }
    }
    
    internal static string ResampleDataNotSupported {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(20264), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid61 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18637), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid60 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18662), resourceCulture);
        }
    }
    
    internal static string ArgumentReadDataRowFailed {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18564), resourceCulture);
        }
    }
    
    internal static string ArgumentWristBandsCanNotEqual {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18621), resourceCulture);
        }
    }
    
    internal static string CannotFindSubtotalPropertiesWhenCalcSum {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18516), resourceCulture);
        }
    }
    
    internal static string MarkLineErrorMessage {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18499), resourceCulture);
        }
    }
    
    internal static string NullColorAndMultiColorCondition {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18554), resourceCulture);
        }
    }
    
    internal static string NullLineTypeAndMultiLineTypeCondition {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18449), resourceCulture);
        }
    }
    
    internal static string OutOfRange5 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18443), resourceCulture);
        }
    }
    
    internal static string RenderWristBandsException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18473), resourceCulture);
        }
    }
    
    internal static string ExceptionAddBackgroundAfterCut {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18881), resourceCulture);
        }
    }
    
    internal static string ExceptionAddNullBackground {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18931), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid100 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18838), resourceCulture);
        }
    }
    
    internal static string ArgNull {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18824), resourceCulture);
        }
    }
    
    internal static string ErrorMessage {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18862), resourceCulture);
        }
    }
    
    internal static string ExceptionNoHeader {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18800), resourceCulture);
        }
    }
    
    internal static string MajorMinorCheckException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18693), resourceCulture);
        }
    }
    
    internal static string MSUnknowType {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18721), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid64 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(19189), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid62 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(19097), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid63 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(19113), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidFactor {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(19044), resourceCulture);
        }
    }
    
    internal static string CalendarUnitLargerThanSmallerUnit {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18959), resourceCulture);
        }
    }
    
    internal static string CannotFindInParams {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(18990), resourceCulture);
        }
    }
    
    internal static string DuplicateAggregateFunction {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(19405), resourceCulture);
        }
    }
    
    internal static string DuplicateFunction {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(19357), resourceCulture);
        }
    }
    
    internal static string DuplicateTransform {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(19389), resourceCulture);
        }
    }
    
    internal static string ExceptionInitial {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(19290), resourceCulture);
        }
    }
    
    internal static string NotFindVariableValue {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(19297), resourceCulture);
        }
    }
    
    internal static string ParameterMissingValue {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(19212), resourceCulture);
        }
    }
    
    internal static string RequireExpressionForSubtotalType {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(19242), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid67 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(29943), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid66 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(29840), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid65 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(29874), resourceCulture);
        }
    }
    
    internal static string NameOutOfRange {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(29783), resourceCulture);
        }
    }
    
    internal static string PageOutOfRange {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(29815), resourceCulture);
        }
    }
    
    internal static string RelationArgumentCannotBeNegative {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(29794), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid68 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(29721), resourceCulture);
        }
    }
    
    internal static string ValueOutOfRange2 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(29733), resourceCulture);
        }
    }
    
    internal static string ArgumentNull34 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30151), resourceCulture);
        }
    }
    
    internal static string ArgumentNull35 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30188), resourceCulture);
        }
    }
    
    internal static string ErrorMessage1 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30088), resourceCulture);
        }
    }
    
    internal static string FieldNotExists {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30037), resourceCulture);
        }
    }
    
    internal static string MultiCommandException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30049), resourceCulture);
        }
    }
    
    internal static string NoDataSource {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(29960), resourceCulture);
        }
    }
    
    internal static string NoError {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30418), resourceCulture);
        }
    }
    
    internal static string OutOfBounds2 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30432), resourceCulture);
        }
    }
    
    internal static string OutOfBounds3 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30338), resourceCulture);
        }
    }
    
    internal static string OutOfBounds4 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30382), resourceCulture);
        }
    }
    
    internal static string OutOfBounds5 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30287), resourceCulture);
        }
    }
    
    internal static string OutOfBounds1 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30315), resourceCulture);
        }
    }
    
    internal static string RelationCannotBeZero {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30257), resourceCulture);
        }
    }
    
    internal static string UniqueArgumentCannotBeZeroOrNegative {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30682), resourceCulture);
        }
    }
    
    internal static string UniqueCannotBeZero {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30688), resourceCulture);
        }
    }
    
    internal static string InvalidFormat1 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30595), resourceCulture);
        }
    }
    
    internal static string WrongSequenceType {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30635), resourceCulture);
        }
    }
    
    internal static string FreqArgumentCannotBeNegativeError {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30528), resourceCulture);
        }
    }
    
    internal static string FreqArgumentCannotBeNegative {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30484), resourceCulture);
        }
    }
    
    internal static string NameRefRequired {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30476), resourceCulture);
        }
    }
    
    internal static string NotFound {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30505), resourceCulture);
        }
    }
    
    internal static string CannotBeTwoGrouping {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(28866), resourceCulture);
        }
    }
    
    internal static string GroupingIsNull {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(28904), resourceCulture);
        }
    }
    
    internal static string GroupingNotInStructure {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(28806), resourceCulture);
        }
    }
    
    internal static string MuliStackSingleCategoryAxisSetupAnchorNotSame {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(28847), resourceCulture);
        }
    }
    
    internal static string RadarGroupAxisErrorMessage {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(28743), resourceCulture);
        }
    }
    
    internal static string ScatterIncludeScaledAxis {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(28777), resourceCulture);
        }
    }
    
    internal static string ScatterMustHaveZeroAnchoredAxis {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(28675), resourceCulture);
        }
    }
    
    internal static string SeriesIsNull {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(28713), resourceCulture);
        }
    }
    
    internal static string FloatingArgumentInvalid1 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(29120), resourceCulture);
        }
    }
    
    internal static string FloatingArgumentInvalid2 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(29084), resourceCulture);
        }
    }
    
    internal static string FloatingArgumentInvalid3 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(29108), resourceCulture);
        }
    }
    
    internal static string FloatingArgumentInvalid4 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(28996), resourceCulture);
        }
    }
    
    internal static string FloatingArgumentInvalid5 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(28944), resourceCulture);
        }
    }
    
    internal static string FloatingArgumentInvalid6 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(28981), resourceCulture);
        }
    }
    
    internal static string FloatingArgumentInvalid7 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(29399), resourceCulture);
        }
    }
    
    internal static string FloatingArgumentInvalid8 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(29437), resourceCulture);
        }
    }
    
    internal static string FloatingArgumentInvalid9 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(29313), resourceCulture);
        }
    }
    
    internal static string InvalidEnum {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(29375), resourceCulture);
        }
    }
    
    internal static string InvalidFill {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(29276), resourceCulture);
        }
    }
    
    internal static string InvalidMapCell {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(29283), resourceCulture);
        }
    }
    
    internal static string NotEnoughTable {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(29240), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid73 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(29663), resourceCulture);
        }
    }
    
    internal static string ArgumentNull36 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(29669), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid71 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(29621), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid70 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(29507), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid72 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(29550), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid69 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(29489), resourceCulture);
        }
    }
    
    internal static string ChecksumErrorStyle {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(31936), resourceCulture);
        }
    }
    
    internal static string ControlCharacterError {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(31974), resourceCulture);
        }
    }
    
    internal static string GlobalColorChecksumError {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(31933), resourceCulture);
        }
    }
    
    internal static string Invalid {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(31829), resourceCulture);
        }
    }
    
    internal static string InvalidDataIndex {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(31856), resourceCulture);
        }
    }
    
    internal static string InvalidError {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(31768), resourceCulture);
        }
    }
    
    internal static string InvalidSymChar {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(31776), resourceCulture);
        }
    }
    
    internal static string ArgumentNull37 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(32222), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid80 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(32202), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid79 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(32248), resourceCulture);
        }
    }
    
    internal static string ArgumentNull38 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(32238), resourceCulture);
        }
    }
    
    internal static string AttributeEmpty {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(32152), resourceCulture);
        }
    }
    
    internal static string AttributesUnequal {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(32142), resourceCulture);
        }
    }
    
    internal static string AttributeUnexpected {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(32160), resourceCulture);
        }
    }
    
    internal static string InvalidApplPath {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(32090), resourceCulture);
        }
    }
    
    internal static string InvalidBitmap {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(32124), resourceCulture);
        }
    }
    
    internal static string InvalidChildType {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(32111), resourceCulture);
        }
    }
    
    internal static string InvalidGlobalColor {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(32005), resourceCulture);
        }
    }
    
    internal static string InvalidMapElement {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(32050), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid81 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(32472), resourceCulture);
        }
    }
    
    internal static string ArgumentNull40 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(32490), resourceCulture);
        }
    }
    
    internal static string ArgumentNull39 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(32426), resourceCulture);
        }
    }
    
    internal static string GlobalColorContentUnexpected {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(32358), resourceCulture);
        }
    }
    
    internal static string GlobalColorUnexpected {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(32259), resourceCulture);
        }
    }
    
    internal static string InvalidAttribute {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(32297), resourceCulture);
        }
    }
    
    internal static string IntervalUnderRange {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(32714), resourceCulture);
        }
    }
    
    internal static string InvalidReadElement {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(32747), resourceCulture);
        }
    }
    
    internal static string InvalidErrorMessageResourceId {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(32703), resourceCulture);
        }
    }
    
    internal static string InvalidType {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(32637), resourceCulture);
        }
    }
    
    internal static string MaxMultipleColorsError {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(32525), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid75 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30939), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid74 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30871), resourceCulture);
        }
    }
    
    internal static string ArgumentNull41 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30881), resourceCulture);
        }
    }
    
    internal static string InvalidCast2 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30835), resourceCulture);
        }
    }
    
    internal static string IntervalOutOfRange {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30736), resourceCulture);
        }
    }
    
    internal static string KeyNotFound {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30783), resourceCulture);
        }
    }
    
    internal static string GlobalContentUnexpected {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(31189), resourceCulture);
        }
    }
    
    internal static string ArgumentNull42 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(31171), resourceCulture);
        }
    }
    
    internal static string FileNotExist {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(31204), resourceCulture);
        }
    }
    
    internal static string MemberAlreadyExists {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(31128), resourceCulture);
        }
    }
    
    internal static string NegativeChar {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(31165), resourceCulture);
        }
    }
    
    internal static string ValueOutOfRange3 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(31055), resourceCulture);
        }
    }
    
    internal static string OutOfMemory {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(30981), resourceCulture);
        }
    }
    
    internal static string ThemeOffsetOutOfRange {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(31452), resourceCulture);
        }
    }
    
    internal static string ThemeValueOutOfRange {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(31376), resourceCulture);
        }
    }
    
    internal static string TooManyNodes {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(31401), resourceCulture);
        }
    }
    
    internal static string UnsupportedBitmapType {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(31347), resourceCulture);
        }
    }
    
    internal static string UnsupportedEncoding {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(31261), resourceCulture);
        }
    }
    
    internal static string ValueDuplicate {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(31279), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid78 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(31735), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid77 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(31635), resourceCulture);
        }
    }
    
    internal static string CustomInvalid {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(31570), resourceCulture);
        }
    }
    
    internal static string DuplicateKey {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(31511), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid76 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(31527), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid88 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(25833), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid85 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(25685), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid84 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(25619), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid86 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(26077), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid87 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(26008), resourceCulture);
        }
    }
    
    internal static string ArgumentNull43 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(25937), resourceCulture);
        }
    }
    
    internal static string ArgumentNull45 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(25964), resourceCulture);
        }
    }
    
    internal static string ArgumentNull44 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(25895), resourceCulture);
        }
    }
    
    internal static string DuplicateTemplateParameter {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(26319), resourceCulture);
        }
    }
    
    internal static string DuplicateTemplateTypeParameter {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(26351), resourceCulture);
        }
    }
    
    internal static string InvalidDefaultValueOfParameter {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(26243), resourceCulture);
        }
    }
    
    internal static string InvalidParameterType {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(26286), resourceCulture);
        }
    }
    
    internal static string NoTemplateParameter {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(26185), resourceCulture);
        }
    }
    
    internal static string ParameterNotDefault {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(26128), resourceCulture);
        }
    }
    
    internal static string ParameterNotInParameter {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(26155), resourceCulture);
        }
    }
    
    internal static string UknownErrorType {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(26596), resourceCulture);
        }
    }
    
    internal static string UnknownElement {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(26548), resourceCulture);
        }
    }
    
    internal static string UnkonwnPaletteName {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(26432), resourceCulture);
        }
    }
    
    internal static string ValueInvalid {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(26395), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid82 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24797), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid83 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24808), resourceCulture);
        }
    }
    
    internal static string ArgumentNull47 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24752), resourceCulture);
        }
    }
    
    internal static string ArgumentNull48 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24655), resourceCulture);
        }
    }
    
    internal static string ArgumentNull46 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24606), resourceCulture);
        }
    }
    
    internal static string CannotResetConnection {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24623), resourceCulture);
        }
    }
    
    internal static string DuplicateFormatType {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(25086), resourceCulture);
        }
    }
    
    internal static string DuplicateParameter {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24970), resourceCulture);
        }
    }
    
    internal static string ExprStackNotPopSomething {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24902), resourceCulture);
        }
    }
    
    internal static string IndexOutOfRange2 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24848), resourceCulture);
        }
    }
    
    internal static string InvalidParameterId {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(24877), resourceCulture);
        }
    }
    
    internal static string MalformedExpression {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(25313), resourceCulture);
        }
    }
    
    internal static string NotSumNumberList {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(25262), resourceCulture);
        }
    }
    
    internal static string NotSupportType {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(25187), resourceCulture);
        }
    }
    
    internal static string ParameterTypeNotMatch {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(25144), resourceCulture);
        }
    }
    
    internal static string TemplateParameterNotDefined {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(25598), resourceCulture);
        }
    }
    
    internal static string UserErrorMsg {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(25530), resourceCulture);
        }
    }
    
    internal static string CircularChildException {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(25447), resourceCulture);
        }
    }
    
    internal static string AmbiguousChildType {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(25388), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid99 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(27875), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid98 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(27838), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid96 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(27721), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid95 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(27673), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid97 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(27690), resourceCulture);
        }
    }
    
    internal static string ArgumentNull52 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(28145), resourceCulture);
        }
    }
    
    internal static string ArgumentNull49 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(28044), resourceCulture);
        }
    }
    
    internal static string ArgumentNull51 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(27984), resourceCulture);
        }
    }
    
    internal static string ArgumentNull50 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(28026), resourceCulture);
        }
    }
    
    internal static string ArgumentOutOfRange6 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(27907), resourceCulture);
        }
    }
    
    internal static string DuplicateParameter1 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(28381), resourceCulture);
        }
    }
    
    internal static string IndexOutOfRange1 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(28397), resourceCulture);
        }
    }
    
    internal static string InstanceNotInit {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(28248), resourceCulture);
        }
    }
    
    internal static string NullArgument {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(28163), resourceCulture);
        }
    }
    
    internal static string ParameterExceptionMsg {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(28611), resourceCulture);
        }
    }
    
    internal static string ParameterRefExceptionMsg {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(28599), resourceCulture);
        }
    }
    
    internal static string SystemFunctionNotFound {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(28534), resourceCulture);
        }
    }
    
    internal static string UnmatchedOperator {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(28468), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid92 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(26869), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid91 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(26803), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid93 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(26748), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalid94 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(26676), resourceCulture);
        }
    }
    
    internal static string ArgumentNull55 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(27120), resourceCulture);
        }
    }
    
    internal static string ArgumentNull56 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(27061), resourceCulture);
        }
    }
    
    internal static string ArgumentNull53 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(26998), resourceCulture);
        }
    }
    
    internal static string ArgumentNull54 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(26891), resourceCulture);
        }
    }
    
    internal static string DuplicateSort {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(27382), resourceCulture);
        }
    }
    
    internal static string ErrorText {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(27325), resourceCulture);
        }
    }
    
    internal static string NotSupportedSource {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(27250), resourceCulture);
        }
    }
    
    internal static string Separator {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(27194), resourceCulture);
        }
    }
    
    internal static string SortParameterEmpty {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(27620), resourceCulture);
        }
    }
    
    internal static string SqlText {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(27581), resourceCulture);
        }
    }
    
    internal static string StronglyConnection {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(27519), resourceCulture);
        }
    }
    
    internal static string UnknownDataType {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(27430), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidD2 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(38124), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidH2 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(38054), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidN {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(37963), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidNU {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(37912), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidNUT {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(37933), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidNUTN {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(38373), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidNUTNU {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(38330), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidNUTNUT {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(38245), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidNUTUZ {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(38155), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidNUZ {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(38618), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidNZ {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(38638), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidT {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(38591), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidTB {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(38464), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidTN {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(38497), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidTNU {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(38407), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidTNUT {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(38444), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidTU {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(38900), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidTUN {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(38889), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidTUNU {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(38835), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidTUZ {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(38736), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidTZ {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(38770), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidUZ {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(38658), resourceCulture);
        }
    }
    
    internal static string ArgumentInvalidZ {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(38690), resourceCulture);
        }
    }
    
    internal static string ArgumentNull57 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(37057), resourceCulture);
        }
    }
    
    internal static string ArgumentNullD {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(37022), resourceCulture);
        }
    }
    
    internal static string ArgumentNullH {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(36949), resourceCulture);
        }
    }
    
    internal static string ArgumentNullL {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(36979), resourceCulture);
        }
    }
    
    internal static string ArgumentNullN {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(36890), resourceCulture);
        }
    }
    
    internal static string ArgumentNullNU {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(36927), resourceCulture);
        }
    }
    
    internal static string ArgumentNullNUA {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(37314), resourceCulture);
        }
    }
    
    internal static string ArgumentNullNUM {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(37345), resourceCulture);
        }
    }
    
    internal static string ArgumentNullNUMA {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(37305), resourceCulture);
        }
    }
    
    internal static string ArgumentNullNUMB {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(37235), resourceCulture);
        }
    }
    
    internal static string ArgumentNullNUMBT {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(37175), resourceCulture);
        }
    }
    
    internal static string ArgumentNullNUMI {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(37620), resourceCulture);
        }
    }
    
    internal static string ArgumentNullNUMIN {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(37528), resourceCulture);
        }
    }
    
    internal static string ArgumentNullNUMINS {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(37462), resourceCulture);
        }
    }
    
    internal static string ArgumentNullNUMIT {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(37451), resourceCulture);
        }
    }
    
    internal static string ArgumentNullNUMITF {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(37397), resourceCulture);
        }
    }
    
    internal static string ArgumentNullNUMITR {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(37426), resourceCulture);
        }
    }
    
    internal static string ArgumentNullNUMIV {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(37837), resourceCulture);
        }
    }
    
    internal static string ArgumentNullNUMIVA {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(37789), resourceCulture);
        }
    }
    
    internal static string ArgumentNullNUMIVAR {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(37805), resourceCulture);
        }
    }
    
    internal static string ArgumentNullNUMIVAT {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(37698), resourceCulture);
        }
    }
    
    internal static string ArgumentNullNUMIVATT {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(37731), resourceCulture);
        }
    }
    
    internal static string ArgumentNullNUMIVATT1 {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(37689), resourceCulture);
        }
    }
    
    internal static string ArgumentNullT {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(40128), resourceCulture);
        }
    }
    
    internal static string ArgumentNullTE {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(40166), resourceCulture);
        }
    }
    
    internal static string ArgumentNullTP {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(40067), resourceCulture);
        }
    }
    
    internal static string ArgumentNullTPA {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(40016), resourceCulture);
        }
    }
    
    internal static string ArgumentNullTPAR {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(40052), resourceCulture);
        }
    }
    
    internal static string ArgumentNullTPARN {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(40043), resourceCulture);
        }
    }
    
    internal static string ArgumentNullTPT {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(39946), resourceCulture);
        }
    }
    
    internal static string ArgumentNullTPTE {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(39978), resourceCulture);
        }
    }
    
    internal static string ArgumentNullTPTEX {
        get {
            return ResourceManager.GetString(VELROVEX.ActiveReports.Chart.Win.Support.LocalizationKeys.atj(40395), resourceCulture);
        }
    }
}
