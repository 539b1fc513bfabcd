/*
 * An error bar overlay view that gives access to its owner definition, its calculator, its error
 * bar series groups, its annotation style, and flags for orientation and y relation.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	///  误差线绘图区;
	/// </summary>
	internal interface IErrorBarOverlay : IOverlayView, IOverlayViewBase, IPlotAdditionView, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
	{
		IErrorBarOverlayOwner _erroBarDefinition();

		IErrorBarCalculator _calculator();

		bool _isYRelated();

		List<ErrorBarSeries> _groups();

		bool _isVertical();

		IStyle2 _annotationStyle();
	}
}
