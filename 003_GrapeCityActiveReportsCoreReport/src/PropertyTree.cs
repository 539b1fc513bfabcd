/*
 * Stores values under string paths as nested dictionaries. WriteValue creates any missing
 * intermediate dictionaries down to the parent of the last segment. ReadValue walks the same path
 * and boxes whatever it finds at the end.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  using System.Collections.Generic;

  using GrapeCity.ActiveReports.Core;

  using GrapeCity.DataVisualization.Core.Utilities;

  internal class PropertyTree : IValueAccessor2
  {
    private readonly Dictionary<string, object> values;

    public PropertyTree()
    {
      values = new Dictionary<string, object>();
    }

    public ValueBox ReadValue(List<string> path)
    {
      object current = values;
      for (int index = ChartDataLoader.GetIntValue(0); index < path.Count; index += ChartDataLoader.GetIntValue(1))
      {
        // Only the last segment is read as a value. Its presence is checked first, so a stored
        // null still comes back as a ValueBox while an absent key yields null.
        if (index == path.Count - ChartDataLoader.GetIntValue(1))
        {
          if (!EnumHelpers.hasProperty(current, ArrayExtensions.Get<string>(path, index), ChartDataLoader.GetIntValue(0) != 0))
          {
            break;
          }

          return new ValueBox(EnumHelpers.getPropertyValue(current, ArrayExtensions.Get<string>(path, index)));
        }

        current = EnumHelpers.getPropertyValue(current, ArrayExtensions.Get<string>(path, index));
        // A missing intermediate node, or one that fails the type check, ends the walk and the
        // read returns null.
        if (current == null)
        {
          break;
        }

        if (DoubleHelper.TypeOf(current) != TextResources.DecodeText("", 60004))
        {
          break;
        }
      }

      return null;
    }

    public void WriteValue(List<string> path, object value)
    {
      if (path.Count == 0)
      {
        return;
      }

      object current = values;
      for (int index = ChartDataLoader.GetIntValue(0); index < path.Count - ChartDataLoader.GetIntValue(1); index += ChartDataLoader.GetIntValue(1))
      {
        var child = EnumHelpers.getPropertyValue(current, ArrayExtensions.Get<string>(path, index));
        if (child == null)
        {
          var created = new Dictionary<string, object>();
          EnumHelpers.setPropertyValue(current, ArrayExtensions.Get<string>(path, index), created);
          child = created;
        }
        else if (DoubleHelper.TypeOf(current) != TextResources.DecodeText("", 61600))
        {
          return;
        }

        current = child;
      }

      // The last segment is set on the deepest node reached, overwriting any earlier value there.
      EnumHelpers.setPropertyValue(current, ArrayExtensions.Get<string>(path, path.Count - ChartDataLoader.GetIntValue(1)), value);
    }
  }
}
