/*
 * A mutable holder for a numeric value, a Group and that group's SeriesEntry list.
 */
using System.Collections.Generic;

using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class SeriesGroup
  {
    private double _value;
    private Group _group;
    private List<SeriesEntry> _entries;

    public SeriesGroup(double value, Group group, List<SeriesEntry> entries)
    {
      Value = value;
      Group = group;
      Entries = entries;
    }

    /// <summary>
    /// Value has only a setter, so the number given to the constructor is stored but cannot be read
    /// back through this class.
    /// </summary>
    public double Value
    {
      set { _value = value; }
    }

    public Group Group
    {
      get { return _group; }
      set { _group = value; }
    }

    public List<SeriesEntry> Entries
    {
      get { return _entries; }
      set { _entries = value; }
    }
  }
}
