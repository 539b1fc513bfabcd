/*
 * An enumerable of points that adds no members of its own.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent
{
  public interface IPointCollection<T> : IEnumerable<T>
  {
  }
}
