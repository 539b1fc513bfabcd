/*
 * A mutable holder that pairs a dimension value with its Cartesian point views and a list of
 * sizes.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class SeriesEntry
  {
    private IDimensionValue _definition;
    private List<CartesianPointView> _encodings;
    private List<ISize> _labels;

    /// <summary>
    /// Each argument is stored through its property without any null check, so any of the three can
    /// be null.
    /// </summary>
    public SeriesEntry(IDimensionValue definition, List<CartesianPointView> encodings, List<ISize> labels)
    {
      Definition = definition;
      Encodings = encodings;
      Labels = labels;
    }

    public IDimensionValue Definition
    {
      get { return _definition; }
      set { _definition = value; }
    }

    public List<CartesianPointView> Encodings
    {
      get { return _encodings; }
      set { _encodings = value; }
    }

    public List<ISize> Labels
    {
      get { return _labels; }
      set { _labels = value; }
    }
  }
}
