using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GrapeCity.ActiveReports.Expressions.Remote.GlobalDataTypes;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Core.Rendering.ReportParameters
{
    /// <summary>
    /// The values of report parameters taken from their definitions.
    /// </summary>
    internal static class ParametersHelper
    {
        /// <summary>
        /// The report's parameters with their default values, in their order: a default value may read the
        /// parameters before it. The data sets give no values: the report model reads no parameter values
        /// from a query.
        /// </summary>
        public static Parameters CreateParameters(IEnumerable<ReportParameter> reportParameters, IEnumerable<DataSet> dataSets)
        {
            var values = new ParameterCollection();
            var scope = new ParameterScope(values);
            foreach (var parameter in reportParameters)
                values[parameter.Name] = DefaultValue(parameter, scope);
            return new Parameters(values);
        }

        /// <summary>
        /// A parameter's default values evaluated in the scope and converted to its data type: all of them for a
        /// multi-value parameter, else the first, or null.
        /// </summary>
        public static object DefaultValue(ReportParameter parameter, IExpressionScope scope)
        {
            var values = parameter.DefaultValue.Values.Select(v => ToDataType(v.Evaluate(scope), parameter.DataType)).ToArray();
            if (parameter.MultiValue)
                return values;
            return values.FirstOrDefault();
        }

        private static object ToDataType(object value, string dataType)
        {
            if (value == null)
                return null;
            switch (dataType)
            {
                case "Integer": return Convert.ToInt32(value, CultureInfo.InvariantCulture);
                case "Float": return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                case "DateTime": return Convert.ToDateTime(value, CultureInfo.InvariantCulture);
                case "Boolean": return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                default: return value;
            }
        }

        /// <summary>Where a default value is evaluated: the parameters given values so far; no fields, globals or rows.</summary>
        private sealed class ParameterScope : IExpressionScope
        {
            private readonly ParameterCollection _values;

            public ParameterScope(ParameterCollection values)
            {
                _values = values;
            }

            public object GetField(string name) => throw new FormatException("Unknown name Fields!" + name);

            public object GetParameter(string name) =>
                _values.TryGetValue(name, out var value) ? value : throw new InvalidOperationException("The report has no parameter " + name + " before this one");

            public object GetGlobal(string name) => throw new FormatException("Unknown global " + name);

            public IEnumerable<IExpressionScope> GetRows(string scopeName) => Enumerable.Empty<IExpressionScope>();

            public int RowNumber => 0;
        }
    }
}
