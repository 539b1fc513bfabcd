/*
 * Declares trendline building blocks. A builder combines a label view, math expressions and a
 * positioned definition into a trendline view. An owner supplies trendline options, and a result
 * pairs an equation with a regression.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface ITrendlineExpressionBuilder : IInterfaceQuery
	{
		ITrendlineView buildTrendlineExpression(ITrendlineLabelView view, System.Collections.Generic.List<MathExpression> expressions,
			IPositioned definition);
	}

	internal interface ITrendlineOverlayOwner : IOverlayDefinition, IChartPluginHost, IAxisProvider, IPlotDefinitionHost, ILegendOverlayHost
	{
		TrendlineOption _getTrendlineOverlayOption();
	}

	internal interface ITrendlineResult<T0> where T0 : ITrendlineEquation
	{
		T0 equation();

		ConstantRegression rSquare();
	}

}
