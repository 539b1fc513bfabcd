/*
 * Measurement result for a rankflow plot: the largest node, head, left and right rank, category
 * title and flow title sizes, plus the title size.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal interface IRankflowMeasure : IMeasureInfo
  {
    ISize _maxNodeSize { get; }

    ISize _maxHeadRankSize { get; }

    ISize _maxLeftRankSize { get; }

    ISize _maxRightRankSize { get; }

    ISize _maxCategoryTitleSize { get; }

    ISize _maxFlowTitleSize { get; }

    ISize _titleSize { get; }
  }
}
