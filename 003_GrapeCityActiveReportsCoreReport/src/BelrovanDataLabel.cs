/*
 * Holds a data label definition for a plot together with its layout options, and builds a
 * SeriesLabelBuilder view only when the options' scope matches one decoded text value.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  /** @internal */
  internal class BelrovanDataLabel : DataLabelViewBase<IDataLabelLayout>, IBelrovanDataLabelView, IDataLabelDefinition, IChartPluginHost, IAxisProvider, IPlotDefinitionHost
  {
    public BelrovanDataLabel(IPlotDefinition2 a, IDataLabelLayout b) : base(a, b) { }
    public IDataLabelLayout _getBelrovanDataLabelOption() => labelOption;
    public override ICloneFactory<ILabelBase> _getDataLabelOptionCloneMarker() => DataLabelOptionCloner2._belrovanDataLabelOptionCloneMarker;
    public override IDataLabelView _buildLabelContainerView(IPlotViewBase a)
    {
      // Any other scope returns null, so no label container view is created for that plot.
      if (labelOption.scope == TextResources.DecodeText("", 59764))
        return new SeriesLabelBuilder(a, this);
      return null;
    }
  }
}
