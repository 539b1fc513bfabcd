/*
 * Builds an expression evaluation context for a page report. The context answers the name
 * "Parameters" from a factory delegate and passes every other value lookup, function call, fork
 * and culture query to a core context made by ReportEval.MakeContext. That core context gets a
 * report information service exposing the report's language, folder, name and a fixed execution
 * time. The factory is invoked on every "Parameters" lookup, so parameters are built anew each
 * time instead of being cached.
 */
using System;
using GrapeCity.ActiveReports.Core.Document;
using GrapeCity.ActiveReports.Core.Document.Drawing;
using GrapeCity.ActiveReports.Core.Document.Execution.Render;
using GrapeCity.ActiveReports.Core.Document.PropertySerialization;
using GrapeCity.ActiveReports.Core.Document.Rendering.Document;
using GrapeCity.ActiveReports.Core.Drawing;
using GrapeCity.ActiveReports.Core.Drawing.Internal;
using GrapeCity.ActiveReports.Core.Rendering;
using GrapeCity.ActiveReports.Core.Scripting;
using GrapeCity.ActiveReports.Core.Scripting.Interpretation;
using GrapeCity.ActiveReports.Core.Utility;
using GrapeCity.ActiveReports.Core.Rdl;
using GrapeCity.ActiveReports.Core.Rdl.Query;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Document.ColumnReport;
using GrapeCity.ActiveReports.Exceptions;
using GrapeCity.ActiveReports.Expressions.Utility;
using GrapeCity.ActiveReports.Extensibility;
using GrapeCity.ActiveReports.Extensibility.Scripting;
using GrapeCity.ActiveReports.ReportsCore.RdlExpression;
using GrapeCity.Enterprise.Data.DataEngine;
using GrapeCity.Enterprise.Data.Expressions.Evaluation;
using GrapeCity.Enterprise.Data.Expressions.Parsing.Ast.ExpressionParsing;
using GrapeCity.ActiveReports.Core.Rdl.Query.Internal;
using GrapeCity.ActiveReports.Extensibility.Data;
using GrapeCity.ActiveReports.Aggregates;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Expressions.Remote.GlobalDataTypes;
using GrapeCity.ActiveReports.ReportsCore.Localization;
using GrapeCity.ActiveReports.ReportsCore.Tools;
using GrapeCity.ActiveReports.Core.Rendering.ReportParameters;
using GrapeCity.ActiveReports.Core.DataProviders.ParameterMetaData;

namespace GrapeCity.ActiveReports.Internal;

internal class EvaluationContextFactory
{
    /// <summary>
    /// The lambda runs only later, on each "Parameters" lookup, so the report's parameter and data
    /// set definitions are read at lookup time rather than here.
    /// </summary>
    public static IEvaluationContext MakeContext(PageReport pageReport)
    {
        Func<Parameters> getParameters = () => pageReport == null ? new Parameters() : ParametersHelper.CreateParameters(pageReport.Report.ReportParameters, pageReport.Report.DataSets);
        return new ReportEvaluationContext(pageReport, getParameters);
    }

    /// <summary>
    /// Supplies report metadata to the core context; UserID is always an empty string.
    /// </summary>
    private class ReportInformationService : IReportInformationService
    {
        private PageReport _pageReport;
        public ReportInformationService(PageReport pageReport)
        {
            _pageReport = pageReport;
            // The execution time is captured once, when the evaluation context is built, not each
            // time an expression runs; the public setter lets it be replaced afterwards.
            ExecutionTime = DateTime.Now;
        }
        public DateTime ExecutionTime { get; set; }

        public string UserID => "";

        public string Language => (string)_pageReport.Report.Language;

        public string ReportFolder => _pageReport.ReportFolder;
        public string ReportName => _pageReport.ReportName;

    }

    /// <summary>
    /// Wraps the core context and intercepts only the "Parameters" name.
    /// </summary>
    internal sealed class ReportEvaluationContext : IEvaluationContext
    {
        private IEvaluationContext _coreEvaluationContext;
        private Func<Parameters> _getParameters;
        /// <summary>
        /// Matched with ordinary case-sensitive string equality, so "parameters" goes to the core
        /// context instead.
        /// </summary>
        const string ParametersKey = "Parameters";
        public ReportEvaluationContext(PageReport pageReport, Func<Parameters> getParameters)
        {
            if (pageReport == null)
                throw new ArgumentException(nameof(pageReport));
            _getParameters = getParameters ?? throw new ArgumentException(nameof(getParameters));

            // Built once per wrapper, using the report's theme service and resource locator.
            _coreEvaluationContext = ReportEval.MakeContext(pageReport.Report, pageReport.ThemeService, new ReportInformationService(pageReport), pageReport.ResourceLocator);
        }

        public System.Globalization.CultureInfo Culture => _coreEvaluationContext.Culture;

        /// <summary>
        /// The fork comes straight from the core context and is not wrapped again, so lookups of
        /// "Parameters" in the forked context go to the core context.
        /// </summary>
        public IEvaluationContext Fork(RenderingContext renderingContext)
        {

            if (_coreEvaluationContext == null)
                throw new ArgumentException(nameof(_coreEvaluationContext));
            return _coreEvaluationContext.Fork(renderingContext);
        }

        /// <summary>
        /// If the factory returns null, an empty Parameters over a new ParameterCollection is
        /// returned, so callers of "Parameters" never receive null.
        /// </summary>
        public object GetValue(string name) => name == ParametersKey
                ? _getParameters?.Invoke() ?? new Parameters(new ParameterCollection())
                : (_coreEvaluationContext != null ? _coreEvaluationContext.GetValue(name) : throw new ArgumentException(nameof(_coreEvaluationContext)));

        public object Invoke(string name, object[] args)
        {
            if (_coreEvaluationContext == null)
                throw new ArgumentException(nameof(_coreEvaluationContext));
            return _coreEvaluationContext.Invoke(name, args);
        }

    }
}
