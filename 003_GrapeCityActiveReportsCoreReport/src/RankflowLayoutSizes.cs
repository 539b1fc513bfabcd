/*
 * Holds the result of measuring a rankflow plot: the overall size kept by the base measure result,
 * plus the largest node, rank, category title and flow title sizes and the plot title size, each
 * set only at construction.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class RankflowLayoutSizes : MeasureResult, IRankflowMeasure
  {
    /// <summary>
    /// Any of these sizes may be null when the plot has no views of that kind or, for nodes, when
    /// the node maximum fails its range check.
    /// </summary>
    public RankflowLayoutSizes(ISize size, ISize maxNodeSize, ISize maxHeadRankSize, ISize maxLeftRankSize, ISize maxRightRankSize, ISize titlesize, ISize maxCategoryTitleSize, ISize maxFlowTitleSize) : base(size)
    {
      _maxNodeSize = maxNodeSize;
      _maxHeadRankSize = maxHeadRankSize;
      _maxCategoryTitleSize = maxCategoryTitleSize;
      _maxLeftRankSize = maxLeftRankSize;
      _maxRightRankSize = maxRightRankSize;
      _maxFlowTitleSize = maxFlowTitleSize;
      _titleSize = titlesize;
    }

    public ISize _maxNodeSize { get; private set; }
    public ISize _maxHeadRankSize { get; private set; }
    public ISize _maxLeftRankSize { get; private set; }
    public ISize _maxRightRankSize { get; private set; }
    public ISize _maxCategoryTitleSize { get; private set; }
    public ISize _maxFlowTitleSize { get; private set; }
    public ISize _titleSize { get; private set; }
  }
}
