/*
 * Computes the style of a stock legend symbol from its colour, the chart's global style and the
 * styles of the data points it stands for. A single builder is shared through
 * _stockLegendSymbolStyleBuilder. Building starts from a base style whose stroke takes the symbol
 * colour. It then merges the related points' normal, selected and unselected options into the
 * symbol's own options and applies them according to the legend type and the plot area's selection
 * state. Last, filtered items of non-series legends receive the filtered-out style.
 */
using System.Runtime.CompilerServices;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class LegendSymbolStyleBuilder2 : ILegendSymbolStyleBuilder2
  {
    private static ILegendSymbolStyleBuilder2 _instance;
    public LegendSymbolStyleBuilder2()
    {
    }

    /// <summary>
    /// Synchronized locks the type, so concurrent first calls create only one instance.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public static ILegendSymbolStyleBuilder2 _stockLegendSymbolStyleBuilder()
    {
      if (_instance == null)
      {
        _instance = new LegendSymbolStyleBuilder2();
      }
      return _instance;
    }


    public IStyle2 _buildLegendSymbolStyle(ILegendSymbol legendItemViewRef, IRenderState callStack, bool forLayout)
    {
      IStyle2 symbolStyle;
      IColor symbolColor;

      symbolColor = legendItemViewRef._colorBuilder._buildLegendSymbolColor(legendItemViewRef);
      {
        double? symbolSize;
        symbolSize = null;
        double? symbolStrokeSize;
        symbolStrokeSize = null;

        // Size and stroke size are both left null, so only colours and later options fill this
        // style.
        symbolStyle = StyleBuilder._buildStyle(symbolSize, null, symbolStrokeSize, null, null, null, null);
      }
      // A null colour leaves the stroke from the base style in place.
      if (symbolColor != null)
      {
        symbolStyle.stroke = symbolColor;
      }
      ChartOptionConverter._applyStyleOption(symbolStyle, legendItemViewRef._legendItemView()._getLegendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().style);
      var dataPointStyleOption = legendItemViewRef._getDataPointStyleOption();
      var unionDataPointOption = LegendTypeChecker._getRelatedPointViewsStyle(legendItemViewRef);
      StyleOptionMerger._mergeDataPointStyleOption(dataPointStyleOption, unionDataPointOption);

      var selectionStyleOption = legendItemViewRef._getSelectedStyle();
      var relatedSelectionStyleOption = LegendTypeChecker._getRelatedPointViewsSelectedStyle(legendItemViewRef);
      StyleOptionMerger._mergeSelectionStyleOption(selectionStyleOption, relatedSelectionStyleOption);

      var unselectedStyleOption = legendItemViewRef._getUnselectedStyle();
      var relatedUnselectedStyleOption = LegendTypeChecker._getRelatedPointViewsUnselectedStyle(legendItemViewRef);
      StyleOptionMerger._mergeSelectionStyleOption(unselectedStyleOption, relatedUnselectedStyleOption);

      // Non-series legends take the whole data-point option, while series legends below take only
      // its background colour.
      if (!LegendTypeChecker._isType(legendItemViewRef._legendItemView().Data._legend, LegendType.Series))
      {
        ChartOptionConverter._applyDataPointStyleOption(symbolStyle, dataPointStyleOption);


        // With a selection in the plot area, a selected item uses the selected style and an
        // unselected item with related models uses the unselected style; an item with no related
        // models keeps its normal style.
        if (callStack.hasSelectionInPlotArea)
        {
          if (legendItemViewRef._legendItemView()._isSelected())
          {
            ChartOptionConverter._applyDataPointStyleOption(symbolStyle, selectionStyleOption);
          }
          else if (legendItemViewRef._legendItemView().relatedModels().Count > 0)
          {
            ChartOptionConverter._applyDataPointStyleOption(symbolStyle, unselectedStyleOption);
          }
        }
      }
      else
      {
        ChartOptionConverter._applyBackgroundColorOption(symbolStyle, dataPointStyleOption);
        if (callStack.hasSelectionInPlotArea)
        {
          if (legendItemViewRef._legendItemView()._isSelected())
          {
            ChartOptionConverter._applyBackgroundColorOption(symbolStyle, selectionStyleOption);
          }
          else if (legendItemViewRef._legendItemView().relatedModels().Count > 0)
          {
            ChartOptionConverter._applyBackgroundColorOption(symbolStyle, unselectedStyleOption);
          }
        }
        // Returning here means filtered-out styling is never applied to series legends.
        return symbolStyle;
      }


      var legend = legendItemViewRef._legendItemView();


      // Applied last, so the filtered-out look overrides every earlier step.
      if (legend.Data._filtered)
      {
        StyleBuilder._applyStyle(symbolStyle, legend._filteredOutSymbolStyle);
      }

      return symbolStyle;
    }
  }
}
