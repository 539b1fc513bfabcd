/*
 * Reports whether a report data snapshot holds anything to render by recursively walking its
 * result tree: a scope has data when any of its regions has data, and region kinds decide
 * differently. The root call ignores the scope's own values.
 */
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Core.Rendering.Data;
using GrapeCity.Enterprise.Data.DataEngine;

namespace GrapeCity.ActiveReports.Internal
{
  static class DataPresenceChecker
  {
    public static bool HasData(this ReportDataSnapshot data)
    {
      return HasData(data.ResultTree.Data, false);
    }

    private static bool HasData(DataTree<object>.Scope data, bool checkValue = false)
    {
      if (data.Regions.Any(x =>
        HasData(x, checkValue)))
        return true;
      // Values count only when a caller asks for them; the root scope and a list's own scope are
      // checked without them.
      if (checkValue)
        return data.Values.Length > 0;
      return false;
    }

    private static bool HasData(DataTree<object>.DataRegion x, bool checkValue)
    {
      switch (x)
      {
        case DataTree<object>.List list:
          {
            var groupsCount = list.Groups.Count;
            switch (groupsCount)
            {
              case 1:
                // With exactly one group, that group's scope also counts its own values, so a
                // single group holding only values is data.
                return HasData(x.Scope, checkValue) || HasData(list.Groups.FirstOrDefault(), true);
              default:
                return HasData(x.Scope, checkValue) || list.Groups.Count > 0;
            }
          }
        // A body of one entry with no cells is treated as empty. This case must stay ahead of the
        // general Tablix case, which would otherwise return true.
        case DataTree<object>.Tablix { Body.Count: 1 } tablix
          when tablix.Body[0].Cells.Length == 0:
          return false;
        case DataTree<object>.Tablix tablix:
          return tablix.Body is { Count: > 0 };
      }

      // Other region kinds report no data.
      return false;
    }
  }
}
