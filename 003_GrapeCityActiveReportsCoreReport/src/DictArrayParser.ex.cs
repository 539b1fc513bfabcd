/*
 * Turns a JSON value holding chart options into a list of IChartOption objects, taking either an
 * array or a single value. ItemListJsonConverter hands each item to an ObjectConverter built for
 * the configured option type. The CollectionJsonConverter base looks at the first non-null array
 * entry to decide whether conversion should be tried at all.
 */
using System;
using System.Text.Json;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class ItemListJsonConverter : CollectionJsonConverter<List<IChartOption>>
  {
    private string _optionType;
    public ItemListJsonConverter(bool strictMode, string optionType) : base(strictMode)
    {
      _optionType = optionType;
    }
    public override List<IChartOption> _fromJson(JsonElement element, ExpressionOptions utils)
    {
      if (JsonElementReader.IsNull(element))
      {
        return null;
      }
      List<JsonElement> list = new List<JsonElement>();

      // A lone non-array value is wrapped as a one-item list, so {..} and [{..}] give the same
      // result.
      if (JsonElementReader.IsArray(element))
      {
        list = JsonElementReader.GetArray(element);
      }
      else
      {
        list = new List<JsonElement> { element };
      }

      List<IChartOption> ret = new List<IChartOption>();
      foreach (var item in list)
      {
        IChartOption val = new ObjectConverter(strictMode, _optionType, false, false, ErrorCode.UnexpectedValue)._fromJson(item, utils);
        // Items that the converter returns as null are dropped, and an empty array gives an empty
        // list, not null.
        if (val != null)
        {
          ret.Add(val);
        }
      }
      return ret;
    }
  }

  internal abstract class CollectionJsonConverter<T0> : JsonConverterBase<T0>
  {
    public CollectionJsonConverter(bool strictMode) : base(strictMode)
    {
    }

    public override bool _canConvert(Type type, JsonElement element, ExpressionOptions utils)
    {
      JsonElement first = element;
      if (JsonElementReader.IsArray(element))
      {
        foreach (var item in JsonElementReader.GetArray(element))
        {
          if (!JsonElementReader.IsNull(item))
          {
            first = item;
            break;
          }
        }
      }

      // For an empty or all-null array, first is still the array itself, so ShouldSkip is asked
      // about the whole array.
      if (!JsonElementReader.IsNull(first) && OptionHelper.ShouldSkip(first))
      {
        return false;
      }
      return true;
    }
  }
}
