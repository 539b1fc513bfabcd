using System;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Layout
{
    /// <summary>
    /// Where the expressions of a report item are evaluated: the report (parameters and globals),
    /// the rows of the data region the item is in, the current row, and the page it lands on.
    /// Outside a row, fields read the first row of the scope. A scope made over another expression
    /// scope (a group instance or row of part 011's rendered table or tablix) takes its fields, rows
    /// and row number from that scope, and its page globals from here.
    /// </summary>
    internal sealed class DataScope : IExpressionScope
    {
        private readonly ReportLayout _layout;
        private readonly DataSetRows _rows;
        private readonly int _row;
        private readonly IExpressionScope _inner;

        public DataScope(ReportLayout layout, DataSetRows rows, int row, IExpressionScope inner = null)
        {
            _layout = layout;
            _rows = rows;
            _row = row;
            _inner = inner;
        }

        /// <summary>The page the item is placed on; set when it is placed.</summary>
        public LayoutPage Page { get; private set; }

        public DataSetRows Rows => _rows ?? _layout.DefaultRows;

        public int RowNumber => _inner?.RowNumber ?? _row + 1;

        public string BaseDirectory => _layout.BaseDirectory;

        public KeyValuePair<string, byte[]> GetEmbeddedImage(string name) => _layout.GetEmbeddedImage(name);

        public DataScope OnPage(LayoutPage page) => new DataScope(_layout, _rows, _row, _inner) { Page = page };

        public object GetField(string name) => _inner != null ? _inner.GetField(name) : Rows?.GetValue(Math.Max(_row, 0), name, this);

        public object GetParameter(string name) => _layout.GetParameterValue(name);

        public object GetGlobal(string name)
        {
            switch (name.ToLowerInvariant())
            {
                case "pagenumber":
                case "overallpagenumber":
                    return Page?.PageNumber;
                case "totalpages":
                case "overalltotalpages":
                    return _layout.PageCount;
                case "reportname":
                    return _layout.ReportName;
                case "executiontime":
                    return _layout.ExecutionTime;
                default:
                    throw new FormatException("Unknown global " + name);
            }
        }

        public IEnumerable<IExpressionScope> GetRows(string scopeName)
        {
            if (_inner != null)
                return _inner.GetRows(scopeName);
            var rows = scopeName == null ? Rows : _layout.GetRows(scopeName);
            if (rows == null)
                return Enumerable.Empty<IExpressionScope>();
            return Enumerable.Range(0, rows.Count).Select(i => new DataScope(_layout, rows, i) { Page = Page });
        }
    }
}
