/*
 * Describes text templates and value formatting. A template expression is a list of segments, each
 * holding a syntax expression and a format, and each evaluating to a string for one series
 * element. Token expressions carry a token, a path and an optional index, the same three values
 * ITokenValueResolver takes to produce an IStringFormatter. A data value converter turns either an
 * aggregate value or such a formatter into a string, using a format, a format type and a formatter
 * of the kinds IDefaultFormatProvider supplies.
 */
using GrapeCity.DataVisualization.Chart;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IExpressionSyntax
    {
        string syntaxExpression { get; }
    }
    internal interface ITemplateSegment
    {
        IExpressionSyntax syntaxExpression { get; }
        string format { get; }
        string evaluate(ISeriesElement element, List<IPluginConfig> plugins, PluginCollection pluginCollection);
    }

    internal interface ITokenExpression : IExpressionSyntax
    {
        string token { get; }
        string path { get; }
        /// <summary>
        /// index is a nullable double, so a token may carry no index at all.
        /// </summary>
        double? index { get; }
    }

    internal interface ITemplateExpression : IExpressionSyntax
    {
        List<ITemplateSegment> segments { get; }
    }

    interface ITokenValueResolver : IInterfaceQuery
    {
        IStringFormatter getTokenValue(string token, string path, double? index);
    }
    interface IDefaultFormatProvider : IInterfaceQuery
    {
        string _getDefaultFormat(IExpressionSyntax expression);
        string _getDefaultFormatType();
        IFormatter _getStringFormatting();
    }
    interface ITemplateSegmentBuilder : IInterfaceQuery
    {
        ITemplateSegment buildTemplateSegment(string text, string format = null);
    }
    interface IDataValueConverterBuilder : IInterfaceQuery
    {
        IDataValueConverter _build(IPluginConfig config);
    }
    interface IDataValueConverter
    {
        string _convertDataValue(AggregateValue value, string format, string formatType, IFormatter formatter);
        string _convertValueInfo(IStringFormatter value, string format, string formatType, IFormatter formatter);
    }

    /// <summary>
    /// An axis definition holds its axis option, plugin collection and orientation, and reports
    /// default title and label paddings as doubles.
    /// </summary>
    interface IAxisDefinition : IInterfaceQuery
    {
        IAxis2 _option { get; }
        PluginCollection _pluginCollection { get; }
        Orientation _orientation { get; }
        double _getDefaultTitlePadding();
        double _getDefaultLabelPadding();
    }
}
