/*
 * Checks that the Sankey plugin builds a Sankey plot definition for an option whose type is
 * sankey, and builds nothing for an option whose type is pie. Both option fakes share one state
 * object, with an axis mode cast from 1 and an empty tooltip list. The area fake supplies an
 * option fake that answers nothing, and a symbol provider that returns an empty definition list
 * for symbolDefinitions and an empty symbol-with-data list for any other member.
 */
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using GrapeCity.DataVisualization.Options;
using Xunit;

namespace Tests.Part003
{
	public class SankeyPluginTests
	{
		[Fact]
		public void ASankeyOptionBuildsARadialSankeyPlotAndAPieOptionNone()
		{
			var config = new SankeyState { axisMode = (AxisMode)1, tooltip = new List<TooltipOption>() };
			var areaOption = ViewFake<PlotAreaOption>.Of((name, args) => null);
			var symbols = ViewFake<ISymbolDefinitionProvider>.Of((name, args) => name == "get_symbolDefinitions" ? new List<ISymbolDefinition>() : (object)new List<ISymbolWithData>());
			var area = ViewFake<IPlotAreaDefinition>.Of((name, args) => name == "_getPlotAreaOption" ? areaOption : name == "_getSymbolDefinitionProvider" ? symbols : null);
			PlotOption2 Option(string type) => ViewFake<PlotOption2>.Of((name, args) => name == "get_type" ? type : name == "get_config" ? config : null);

			Assert.IsType<SankeyPlotDefinition<IPlotAreaDefinition>>(SankeyPlugin._defaultPlugin._buildPlotDefinition(area, Option("sankey"), null));
			Assert.Null(SankeyPlugin._defaultPlugin._buildPlotDefinition(area, Option("pie"), null));
		}
	}
}
