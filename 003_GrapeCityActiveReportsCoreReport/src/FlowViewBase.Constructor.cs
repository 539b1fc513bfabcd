namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract partial class FlowViewBase
    {
        /// <summary>
        /// A flow of the plot view: its label and tooltip options and its formatter come from the sankey plot's
        /// definition, its weight from the flow's data (the weight shown follows the plot's rule for nulls).
        /// </summary>
        protected FlowViewBase(ISankeyPlotView plotView, ISankeyFlowDataModel model, IPointStyleBuilder styleBuilder)
            : base(plotView, model, styleBuilder)
        {
            ISankeyPlotDataModel definition = plotView._getSankeyPlotDefinition();
            this.textLabel = this._flowText(definition);
            this.flowTooltip = this._flowTooltipOption(definition);
            this.stringFormatting = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, definition._pluginCollection);
            this._weight = model._weight;
            this.showWeight = this._getNumberValue(model._weight, definition);
        }
    }
}
