using System;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Core.Rendering;
using GrapeCity.ActiveReports.Core.Rendering.ReportParameters;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.DataEngine.ExpressionEvaluation;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.ReportsCore.RdlExpression
{
    /// <summary>
    /// The evaluation of a report's expressions outside its data.
    /// </summary>
    internal static class ReportEval
    {
        /// <summary>
        /// The context of the report's expressions outside a data region, through the library's scope context:
        /// parameters take their default values, the report's name and folder and the execution time come from
        /// the information service; there are no fields or rows. The themes and resources are not read: the
        /// library's expressions name neither.
        /// </summary>
        public static IEvaluationContext MakeContext(Report report, ThemeService themeService, IReportInformationService informationService, ResourceLocator resourceLocator) =>
            new ScopeEvaluationContext(new ReportScope(report, informationService));

        private sealed class ReportScope : IExpressionScope
        {
            private readonly Report _report;
            private readonly IReportInformationService _information;

            public ReportScope(Report report, IReportInformationService information)
            {
                _report = report;
                _information = information;
            }

            public object GetField(string name) => null;

            public object GetParameter(string name)
            {
                var parameter = _report.ReportParameters.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))
                    ?? throw new InvalidOperationException("The report has no parameter " + name);
                return ParametersHelper.DefaultValue(parameter, this);
            }

            public object GetGlobal(string name)
            {
                switch (name.ToLowerInvariant())
                {
                    case "reportname":
                        return _information.ReportName;
                    case "reportfolder":
                        return _information.ReportFolder;
                    case "executiontime":
                        return _information.ExecutionTime;
                    default:
                        throw new FormatException("Unknown global " + name);
                }
            }

            public IEnumerable<IExpressionScope> GetRows(string scopeName) => Enumerable.Empty<IExpressionScope>();

            public int RowNumber => 0;
        }
    }
}
