/*
 * Reads a JSON value as a list of strings: null gives an empty list, an array is copied element by
 * element, a string is split on spaces, and any other kind is a conversion error answered with an
 * empty list if ThrowConversionError returns.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
  using GrapeCity.ActiveReports.Core.Data.ExpressionInfo.High.Internal.EvaluatedValue;
  using System.Collections.Generic;
  using System.Linq;
  using System.Reflection.Emit;
  using System.Runtime.CompilerServices;
  using System.Xml.XPath;
  using GrapeCity.ActiveReports.Core.Data.ExpressionInfo.High.Internal.VBFunctions;
  using System.Numerics;
  using GrapeCity.ActiveReports.Core.Rendering.Shared;
  using System.Text.Json;
  using static System.Linq.Enumerable;
  internal class StringListConverter3 : JsonConverterBase<List<string>> {
    public StringListConverter3(bool a) : base(a) {
    }
    public override List<string> _fromJson(System.Text.Json.JsonElement a, ExpressionOptions b) {
      if (JsonElementReader.IsNull(a)) {
        return new List<string>();
      }
      if (JsonElementReader.IsArray(a)) {
        var c = new List<string>();
        foreach (System.Text.Json.JsonElement d in JsonElementReader.GetArray(a)) {
          do {
            if (JsonElementReader.IsNull(d)) {
              // Null elements are kept as null entries, so positions match the source array.
              ArrayExtensions.Push(c, default(string));
              continue;
            }
            if (JsonElementReader.IsString(d)) {
              ArrayExtensions.Push(c, JsonElementReader.GetText(d));
              continue;
            }
            // A non-string element reports the whole array rather than the element, and if
            // ThrowConversionError returns, the element is skipped.
            ThrowConversionError(a, b, GrapeCity.DataVisualization.Chart.ErrorCode.InvalidOptionValue);
          } while (false);
        }
        return c;
      }
      if (JsonElementReader.IsString(a)) {
        // A space-separated string is split into its parts, e.g. "a b c" gives three entries.
        return StringExtensions.split(JsonElementReader.GetText(a), " ");
      }
      ThrowConversionError(a, b, GrapeCity.DataVisualization.Chart.ErrorCode.InvalidOptionValue);
      return new List<string>();
    }
  }
}
