/*
 * Collects the rows that belong to one group, identified by its key values in groupValues, and
 * then produces one aggregated record for that group. _append records each row and tracks the
 * first row added and the row with the highest index seen. _aggregate copies the group keys into a
 * new dictionary and adds one result for each aggregate operation, computed over all collected
 * rows. _isDuplicate tells whether another record carries the same group key values.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class FieldAggregator {
    private readonly System.Collections.Generic.Dictionary<string, AggregateValue> groupValues;
    private readonly System.Collections.Generic.List<object> items;
    private int startIndex;
    private object startItem;
    private int endIndex;
    private object endItem;
    
    public FieldAggregator(System.Collections.Generic.Dictionary<string, AggregateValue> a) {
      // Index -1 marks that no row has been appended yet.
      startIndex = -1;
      groupValues = a;
      items = new System.Collections.Generic.List<object>();
      endItem = null;
      startItem = null;
      endIndex = -1;
    }
    
    public object _startItem {
      get {
        return startItem;
      }
    }
    
    public object _endItem {
      get {
        return endItem;
      }
    }
    
    /// <summary>
    /// The first call sets both start and end to the given row; later calls only move the end
    /// forward, never back. For example, indices 5, 2, 9 give a start of 5 and an end of 9. Every
    /// row is stored in items whatever its index.
    /// </summary>
    public void _append(object a, int b)
    {
      ArrayExtensions.Push<object>(items, new object[] { a });
      if (startIndex == -1)
      {
        startIndex = b;
        startItem = a;
        if (endIndex == -1)
        {
          endIndex = b;
          endItem = a;
          return;
        }
      }
      if (b > endIndex)
      {
        endIndex = b;
        endItem = a;
      }
    }
    
    /// <summary>
    /// The group keys are written first, so an operation whose output name equals a group key, or
    /// the output name of an earlier operation, throws instead of overwriting it.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, AggregateValue> _aggregate(System.Collections.Generic.List<IAggregateOperation> a)
    {
      ConstantValueAccessor g = default(ConstantValueAccessor);
      AggregateValue h = default(AggregateValue);
      System.Collections.Generic.Dictionary<string, AggregateValue> b = new System.Collections.Generic.Dictionary<string, AggregateValue>();
      foreach (var c in EnumHelpers.properties(groupValues, true, true, true, false, false))
      {
        DictionaryExtensions.SetEntry<string, AggregateValue>(b, c, DictionaryExtensions.GetOrDefault<string, AggregateValue>(groupValues, c));
      }
      foreach (var d in a)
      {
        g = new ConstantValueAccessor(d.@field);
        h = AggregateCalculator._defaultAggregator._aggregate(d.Operation, items, g);
        // The output name is outputAs, or the source field name when outputAs is null; when both
        // are null the value is computed but not stored.
        var f = d.outputAs != null ? d.outputAs : d.@field;
        if (f != null)
        {
          if (!EnumHelpers.hasProperty(b, f, false))
          {
            DictionaryExtensions.SetEntry<string, AggregateValue>(b, f, h);
          }
          else
          {
            throw new ChartTypeException((GrapeCity.DataVisualization.Chart.ErrorCode)77, new object[] { f, "", null });
          }
        }
      }
      return b;
    }
    
    /// <summary>
    /// When the group has no keys, a matches only if it has no properties either. Otherwise each
    /// key must match: both values null, values that are Equals, or two ScriptDate values with the
    /// same toString. Extra keys in a are not checked.
    /// </summary>
    public bool _isDuplicate(System.Collections.Generic.Dictionary<string, AggregateValue> a)
    {
      AggregateValue e = default(AggregateValue);
      AggregateValue f = default(AggregateValue);
      System.Collections.Generic.List<string> b = EnumHelpers.properties(groupValues, true, true, true, false, false);
      if (b.Count == 0)
      {
        if (EnumHelpers.properties(a, true, true, true, false, false).Count == 0)
        {
          return true;
        }
        else
        {
          return false;
        }
      }
      foreach (var c in b)
      {
        e = DictionaryExtensions.GetOrDefault<string, AggregateValue>(groupValues, c);
        f = DictionaryExtensions.GetOrDefault<string, AggregateValue>(a, c);
        if (e == null)
        {
          if (f == null)
          {
            continue;
          }
          return false;
        }
        if (e.Equals(f))
        {
          continue;
        }
        // A stored value with no match in a, which gives null here, fails this check and returns
        // false.
        if (!(e.Value is ScriptDate) || !(f?.Value is ScriptDate))
        {
          return false;
        }
        if (e.toString() != f.toString())
        {
          return false;
        }
      }
      return true;
    }
  }
}
