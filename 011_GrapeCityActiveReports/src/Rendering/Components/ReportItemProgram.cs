using System;
using System.Globalization;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;
using GrapeCity.Enterprise.Data.DataEngine.Def;

namespace GrapeCity.ActiveReports.Rendering.Components
{
    /// <summary>
    /// The program of a report item: its definition, the data content its region evaluates for it,
    /// and its visibility.
    /// </summary>
    internal class ReportItemProgram<T> : IReportItemProgram<T> where T : ReportItem
    {
        /// <param name="parent">The program of the item it is in; null at the top or for a detached copy.</param>
        /// <param name="detached">A copy made outside its region's data (a filler row's item).</param>
        public ReportItemProgram(IReportRenderingContext renderingContext, T definition, Content content, IReportItemProgram<ReportItem> parent, bool detached)
        {
            RenderingContext = renderingContext;
            Definition = definition;
            Content = content;
        }

        public T Definition { get; }

        public IReportRenderingContext RenderingContext { get; }

        public Content Content { get; }

        public Style Style => Definition.Style;

        /// <summary>The items of the template are all drawn by the renderers themselves.</summary>
        public bool RequiresRenderingServices => false;

        public bool Hidden(IDataScope dataScope)
        {
            var hidden = Definition.Visibility?.Hidden;
            if (hidden == null)
                return false;
            var value = dataScope.Evaluate(hidden);
            return value is bool b ? b : string.Equals(Convert.ToString(value, CultureInfo.InvariantCulture)?.Trim(), "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
