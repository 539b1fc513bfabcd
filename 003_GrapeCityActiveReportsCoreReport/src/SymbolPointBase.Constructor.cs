namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract partial class SymbolPointBase<T0, T1>
    {
        /// <summary>
        /// A point of a parallel series at a category; a category without data has no model, and
        /// then no value. Values are formatted with the plot's string formatting plugins.
        /// </summary>
        protected SymbolPointBase(T0 seriesView, ICategoryValue categoryValue, T1 pointModel, IPointStyleBuilder styleBuilder) : base(seriesView, pointModel, styleBuilder)
        {
            this.categoryValue = categoryValue;
            formattedValue = pointModel != null ? pointModel._getValue() : null;
            formatter = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, seriesView._getPlotView()._getDefinition()._pluginCollection);
        }
    }
}
