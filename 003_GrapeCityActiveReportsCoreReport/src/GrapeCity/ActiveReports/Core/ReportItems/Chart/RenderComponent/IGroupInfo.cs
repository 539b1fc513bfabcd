namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent
{
  /// <summary>
  /// The group instance a data point belongs to: its grouping value(s) and the enclosing group
  /// (null at the outermost level).
  /// </summary>
  public interface IGroupInfo
  {
    object InternalGroupingValue { get; }

    object InternalGroupingValues { get; }

    IGroupInfo Parent { get; }
  }
}
