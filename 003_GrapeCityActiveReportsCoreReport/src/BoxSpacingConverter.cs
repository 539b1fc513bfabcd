/*
 * Converts a JSON padding or margin value into a PaddingOption3, accepting null, a space-separated
 * CSS-style string of up to four pixel lengths, a single number, or an object. String tokens are
 * parsed one by one into Dimension values and then spread over the four sides by their count, in
 * the order CSS shorthand uses, while a number sets all four sides alike. The strict flag from the
 * ExpressionOptions decides whether extra or unparsable tokens throw or are tolerated, and the
 * same flag is given to every MarginOptions built here.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
  using GrapeCity.ActiveReports.Core.Data.ExpressionInfo.High.Internal.EvaluatedValue;
  using System;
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
  internal class BoxSpacingConverter : CollectionJsonConverter<PaddingOption3> {
    public BoxSpacingConverter(bool a) : base(a) {
    }
    public override PaddingOption3 _fromJson(System.Text.Json.JsonElement a, ExpressionOptions b) {
      // Captured once because it feeds both the too-many-tokens check and each MarginOptions built
      // below.
      bool? c = b.strictMode;
      if (JsonElementReader.IsNull(a)) {
        return default(PaddingOption3);
      }
      if (JsonElementReader.IsString(a)) {
        string d;
        d = JsonElementReader.GetText(a);
        // A null or empty string yields the default rather than a margin with no sides set.
        if (EnumHelpers._isNullOrEmptyString(d)) {
          return default(PaddingOption3);
        }
        List<Dimension> f = new List<Dimension>();
        List<string> g = StringExtensions.split(d, " ");
        // More than four tokens is an error in strict mode; otherwise the list is spliced at index
        // four so that only the first four tokens reach the side mapping below.
        if (g.Count > 4) {
          if (c.HasValue && c.Value) {
            throw new ChartException2(GrapeCity.DataVisualization.Chart.ErrorCode.InvalidOptionValue, a);
          }
          ArrayExtensions.splice<string>(g, 4, null, Array.Empty<string>());
        }
        foreach (string h in g) {
          // The do/while(false) wrapper lets continue end work on the current token early:
          // continue jumps to the false condition, so the inner block exits and foreach moves to
          // the next token.
          do {
            if (EnumHelpers._isNullOrEmptyString(h)) {
              // An empty token, if split returns one, still takes a slot as a default Dimension,
              // so it shifts which side the later tokens land on.
              ArrayExtensions.Push(f, default(Dimension));
              continue;
            }
            Dimension i;
            i = ValueOptionFactory._parseStringPixelValueOption(h, null);
            // Outside strict mode a failed parse is still pushed as null, keeping token positions
            // so later values map to the right sides.
            if (i != null == false) {
              if (IsStrict(b)) {
                throw new ChartException2(GrapeCity.DataVisualization.Chart.ErrorCode.InvalidOptionValue, h);
              }
            }
            ArrayExtensions.Push(f, i);
          } while (false);
        }
        var j = new MarginOptions(default(System.Text.Json.JsonElement?), c);
        // One value sets every side, e.g. "4px" gives 4 on all four; two values give top and
        // bottom from the first and left and right from the second, e.g. "4px 8px" gives top and
        // bottom 4, left and right 8.
        if (f.Count == 1) {
          j.left = ArrayExtensions.Get(f, 0);
          j.right = ArrayExtensions.Get(f, 0);
          j.bottom = ArrayExtensions.Get(f, 0);
          j.top = ArrayExtensions.Get(f, 0);
        } else if (f.Count == 2) {
          j.top = ArrayExtensions.Get(f, 0);
          j.bottom = ArrayExtensions.Get(f, 0);
          j.right = ArrayExtensions.Get(f, 1);
          j.left = ArrayExtensions.Get(f, 1);
        } else if (f.Count == 3) {
          j.top = ArrayExtensions.Get(f, 0);
          j.left = ArrayExtensions.Get(f, 1);
          j.right = ArrayExtensions.Get(f, 1);
          j.bottom = ArrayExtensions.Get(f, 2);
        } else if (f.Count == 4) {
          j.top = ArrayExtensions.Get(f, 0);
          j.right = ArrayExtensions.Get(f, 1);
          j.bottom = ArrayExtensions.Get(f, 2);
          j.left = ArrayExtensions.Get(f, 3);
        }
        return j;
      }
      if (JsonElementReader.IsNumber(a)) {
        double k = JsonElementReader.GetNumber(a);
        var l = new MarginOptions(default(System.Text.Json.JsonElement?), c);
        Dimension m;
        // A bare number is taken as pixels for all four sides, e.g. 5 gives 5 on each side.
        m = ValueOptionFactory._pixelValueOption(k, a);
        l.left = m;
        l.top = m;
        l.right = m;
        l.bottom = m;
        return l;
      }
      if (JsonElementReader.IsObject(a)) {
        if (JsonElementReader.HasAnyProperty(a)) {
          return default(PaddingOption3);
        }
        return OptionHelper.ApplyOption<MarginOptions>(new MarginOptions(default(System.Text.Json.JsonElement?), b.strictMode), a, b);
      }
      // Arrays, booleans and any other JSON kind are conversion errors; if ThrowConversionError
      // returns, the default is returned.
      ThrowConversionError(a, b, GrapeCity.DataVisualization.Chart.ErrorCode.InvalidOptionValue);
      return default(PaddingOption3);
    }
  }
}
