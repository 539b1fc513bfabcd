/*
 * Resolves keyed values for chart expressions. Each key is split into a path and read first from a
 * PropertyTree of written values. Unless only stored values are wanted, it then falls back to a
 * PropertyAccessor evaluated against the chart binding.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  using System;

  internal class ExpressionContext2 : IKeyedValueAccessor, IInterfaceQuery
  {
    private readonly IValueAccessor2 store;

    private readonly IChartBinding binding;

    public ExpressionContext2(IChartBinding chartBinding)
    {
      store = new PropertyTree();
      binding = chartBinding;
    }

    public ValueBox ReadValue(string key, bool storedOnly = false)
    {
      var path = TemplateStringHelper.slicePathArray(key);
      // A key whose path fails this length check reads as null, and WriteValue ignores it by the
      // same test.
      if (path.Count <= ChartDataLoader.GetIntValue(0))
      {
        return null;
      }

      var result = store.ReadValue(path);
      if (result == null)
      {
        if (!storedOnly)
        {
          var accessor = new PropertyAccessor(key);
          // The binding result is boxed even when it is null, so a read that is not storedOnly and
          // has a valid path never returns null.
          result = new ValueBox(accessor._getValue(binding));
        }
      }

      return result;
    }

    public void WriteValue(string key, object value)
    {
      var path = TemplateStringHelper.slicePathArray(key);
      if (path.Count > ChartDataLoader.GetIntValue(0))
      {
        store.WriteValue(path, value);
      }
    }

    public IInterfaceQuery queryInterface(string name)
    {
      return null;
    }
  }
}
