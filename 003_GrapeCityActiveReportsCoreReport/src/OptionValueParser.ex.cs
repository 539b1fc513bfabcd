/*
 * Base class for the JSON option converters: it stores a strict flag from the constructor, lets a
 * per-call ExpressionOptions override it, and turns conversion failures into exceptions only in
 * strict mode.
 */
using System;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  abstract class JsonConverterBase<T0>
  {
    protected readonly bool strictMode;
    public JsonConverterBase(bool strictMode)
    {
      this.strictMode = strictMode;
    }

    public virtual bool _canConvert(Type type, JsonElement element, ExpressionOptions utils)
    {
      return true;
    }

    protected void ThrowConversionError(JsonElement element, ExpressionOptions utils, ErrorCode code = ErrorCode.UnexpectedValue)
    {
      // When not strict this returns without doing anything, so callers must supply their own
      // fallback value after calling it.
      if (IsStrict(utils))
      {
        throw new ChartException2(code, element);
      }
    }

    protected bool IsStrict(ExpressionOptions utils)
    {
      if (utils == null || utils.strictMode == null)
      {
        return strictMode;
      }

      return utils.strictMode.Value;
    }

    public abstract T0 _fromJson(JsonElement element, ExpressionOptions utils);
  }
}
