/*
 * Legend that supplies the color sequence for plot points and builds its layout with
 * LegendLayoutBuilder. It prefers the color iterator of its own plot definition and falls back to
 * the plot view's. It exposes itself as the fill host under the powerBI.visual.fill.v1 interface
 * name.
 */
using GrapeCity.DataVisualization.Chart.Components;
using GrapeCity.DataVisualization.Chart.Components.Variants.Data;
using GrapeCity.DataVisualization.Chart.Drawing;
using GrapeCity.DataVisualization.Chart.Options;
using GrapeCity.DataVisualization.Chart.Style;
using GrapeCity.DataVisualization.Common;
using GrapeCity.DataVisualization.Common.Plugin;
using GrapeCity.DataVisualization.Interactivity;

using infrastructure = GrapeCity.DataVisualization.Chart.Components.Services;
using common = GrapeCity.DataVisualization.Common;
using data = GrapeCity.DataVisualization.Data;
using utilities = GrapeCity.DataVisualization.Utilities;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
internal class LegendColorProvider:LegendBase<ILegendDescriptor>,IColorIteratorBuilderHost,IInterfaceQuery {
public LegendColorProvider(ILegendDescriptor a):base(a) { }
protected override ILegendInitializer CreateInitializer() {
return new LegendLayoutBuilder(this,definition);
}
public IColorIterator _getColorIterator(IPlotView2 a) {
// The plot view's iterator is used only when the definition's iterator is null. Otherwise the
// definition's iterator wins.
var b=definition._getPlotDefinition()._getColorIterator();
if(b==default)b=a._colorIterator;
return b;
}
/// <summary>
/// Other interface names are passed on to the base legend.
/// </summary>
public override IInterfaceQuery queryInterface(string a) {
if(a=="powerBI.visual.fill.v1")return this;
return base.queryInterface(a);
}
}
}
