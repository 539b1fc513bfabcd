/*
 * Turns a JSON palette description into a list of PaletteColor entries. A value that converts to a
 * ChartPalette member is expanded through PaletteProvider into one Color item per CSS color
 * string. Any other value is treated as a list of entries, a single non-array value being wrapped
 * into a one-element list, and each entry is read by ReadPaletteColor. Entries may be plain color
 * strings or objects carrying a color, optionally with a type and dataPoints, and they yield Color
 * or DataPoints items; null results are dropped and malformed entries go to ThrowConversionError.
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
  using System.Drawing;
  using GrapeCity.ActiveReports.Core.Rendering.Shared;
  using System.Text.Json;
  using static System.Linq.Enumerable;
  internal class PaletteConverter : JsonConverterBase<List<PaletteColor>> {
    public PaletteConverter(bool a) : base(a) {
    }
    public override List<PaletteColor> _fromJson(System.Text.Json.JsonElement a, ExpressionOptions b) {
      // A null palette gives null, not an empty list; an empty list comes only when every entry
      // reads as null.
      if (JsonElementReader.IsNull(a)) {
        return null;
      }
      // Checked before the array handling, so a value convertible to a ChartPalette member is
      // taken as a named palette rather than as a single color entry.
      int? o = ScriptOperators._toEnumValueOrNull(a, typeof(GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.ChartPalette));
      if (o.HasValue) {
        // The enum value is turned back into its name to look up the palette's CSS colors, and
        // each color becomes a Color item built with the options' strict flag.
        return ArrayExtensions.Map<PaletteColor, string>(PaletteProvider.getPaletteColors(EnumHelpers._enumValueToString(o.Value, typeof(GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.ChartPalette))), (string p) => {
          return new PaletteItem(default(System.Text.Json.JsonElement?), b.strictMode) {type = GrapeCity.DataVisualization.Options.PaletteItemType.Color, color = ColorOptionFactory._buildCssColorOptionFromCss(p)};
        });
      }
      List<System.Text.Json.JsonElement> q = new List<System.Text.Json.JsonElement>();
      if (JsonElementReader.IsArray(a)) {
        q = JsonElementReader.GetArray(a);
      } else {
        // A single object or string is wrapped so that it goes through the same per-entry reading
        // as an array item.
        q = new List<System.Text.Json.JsonElement>() {
            a
          };
      }
      var r = new List<PaletteColor>();
      foreach (System.Text.Json.JsonElement s in q) {
        // The do/while(false) block runs exactly once per entry.
        do {
          PaletteColor t = ReadPaletteColor(s, b);
          // ReadPaletteColor returns null for null entries, for non-empty objects it does not
          // recognise and after a conversion error that did not throw; such entries are left out,
          // so the result can be shorter than the input.
          if (t != null) {
            ArrayExtensions.Push(r, t);
          }
        } while (false);
      }
      return r;
    }
    /// <summary>
    /// Reads one palette entry. Objects with a non-null type are handled by that type first,
    /// objects without one are recognised by their dataPoints and color properties, strings are
    /// parsed as a color, and every other JSON kind is a conversion error.
    /// </summary>
    private PaletteColor ReadPaletteColor(System.Text.Json.JsonElement a, ExpressionOptions b) {
      if (JsonElementReader.IsNull(a)) {
        return null;
      }
      if (JsonElementReader.IsObject(a)) {
        if (JsonElementReader.HasProperty(a, "type")) {
          if (JsonElementReader.IsNull(JsonElementReader.GetProperty(a, "type")) == false) {
            // A type that does not convert to a PaletteItemType leaves d null, so neither typed
            // branch matches and the whole object is tried as a color.
            int? c = ScriptOperators._toEnumValueOrNull(JsonElementReader.GetProperty(a, "type"), typeof(GrapeCity.DataVisualization.Options.PaletteItemType));
            GrapeCity.DataVisualization.Options.PaletteItemType? d;
            if (c.HasValue) {
              d = EnumHelpers._enumValueToEnum<GrapeCity.DataVisualization.Options.PaletteItemType>(c.Value, typeof(GrapeCity.DataVisualization.Options.PaletteItemType));
            } else {
              d = null;
            }
            // A DataPoints type needs both dataPoints and color; if either is missing nothing
            // fails here and control falls through to the generic color attempt further down.
            if (d == GrapeCity.DataVisualization.Options.PaletteItemType.DataPoints) {
              if (JsonElementReader.HasProperty(a, "dataPoints")) {
                if (JsonElementReader.HasProperty(a, "color")) {
                  // The color is parsed once to test it and again to fill the item, and dataPoints
                  // are read with a non-strict PrimitiveValueJsonConverter.
                  if (new ColorOptionConverter(strictMode)._fromJson(JsonElementReader.GetProperty(a, "color"), b) != null) {
                    return new PaletteItem(default(System.Text.Json.JsonElement?), b.strictMode) {type = GrapeCity.DataVisualization.Options.PaletteItemType.DataPoints, data = new PrimitiveValueJsonConverter(false)._fromJson(JsonElementReader.GetProperty(a, "dataPoints"), b), color = new ColorOptionConverter(strictMode)._fromJson(JsonElementReader.GetProperty(a, "color"), b)};
                  }
                  ThrowConversionError(a, b, GrapeCity.DataVisualization.Chart.ErrorCode.InvalidOptionValue);
                  return null;
                }
              }
            }
            var e = d;
            var f = GrapeCity.DataVisualization.Options.PaletteItemType.Color;
            // Equivalent to d == PaletteItemType.Color: true only when d has a value and that
            // value is Color.
            if (e.GetValueOrDefault() == f & e.HasValue) {
              if (JsonElementReader.HasProperty(a, "color")) {
                if (new ColorOptionConverter(strictMode)._fromJson(JsonElementReader.GetProperty(a, "color"), b) != null) {
                  return new PaletteItem(default(System.Text.Json.JsonElement?), b.strictMode) {type = GrapeCity.DataVisualization.Options.PaletteItemType.Color, color = new ColorOptionConverter(strictMode)._fromJson(JsonElementReader.GetProperty(a, "color"), b)};
                }
                ThrowConversionError(a, b, GrapeCity.DataVisualization.Chart.ErrorCode.InvalidOptionValue);
                return null;
              }
            }
            // Fallback for typed objects: the whole object is handed to ColorOptionConverter, and
            // a null result gives null with no conversion error.
            IColorOption g = new ColorOptionConverter(strictMode)._fromJson(a, b);
            if (g != null) {
              return new PaletteItem(default(System.Text.Json.JsonElement?), b.strictMode) {type = GrapeCity.DataVisualization.Options.PaletteItemType.Color, color = g};
            }
            return null;
          }
        }
        // Without a usable type, a dataPoints property makes the entry a DataPoints item and color
        // becomes required; dataPoints without color is an error.
        if (JsonElementReader.HasProperty(a, "dataPoints")) {
          if (JsonElementReader.HasProperty(a, "color")) {
            if (new ColorOptionConverter(strictMode)._fromJson(JsonElementReader.GetProperty(a, "color"), b) != null) {
              return new PaletteItem(default(System.Text.Json.JsonElement?), b.strictMode) {type = GrapeCity.DataVisualization.Options.PaletteItemType.DataPoints, data = new PrimitiveValueJsonConverter(false)._fromJson(JsonElementReader.GetProperty(a, "dataPoints"), b), color = new ColorOptionConverter(strictMode)._fromJson(JsonElementReader.GetProperty(a, "color"), b)};
            }
            ThrowConversionError(a, b, GrapeCity.DataVisualization.Chart.ErrorCode.InvalidOptionValue);
            return null;
          }
          ThrowConversionError(a, b, GrapeCity.DataVisualization.Chart.ErrorCode.InvalidOptionValue);
          return null;
        }
        // An object with only a color, and no type or dataPoints, becomes a Color item when the
        // color parses.
        if (JsonElementReader.HasProperty(a, "color")) {
          if (new ColorOptionConverter(strictMode)._fromJson(JsonElementReader.GetProperty(a, "color"), b) != null) {
            return new PaletteItem(default(System.Text.Json.JsonElement?), b.strictMode) {type = GrapeCity.DataVisualization.Options.PaletteItemType.Color, color = new ColorOptionConverter(strictMode)._fromJson(JsonElementReader.GetProperty(a, "color"), b)};
          }
          ThrowConversionError(a, b, GrapeCity.DataVisualization.Chart.ErrorCode.InvalidOptionValue);
          return null;
        }
        // An object whose properties are none of those checked above is ignored without error,
        // while an empty object is reported as an error.
        if (JsonElementReader.HasAnyProperty(a)) {
          return null;
        }
        ThrowConversionError(a, b, GrapeCity.DataVisualization.Chart.ErrorCode.InvalidOptionValue);
        return null;
      }
      // A string entry must parse as a color; unlike an unrecognised object, a failed string is
      // reported.
      if (JsonElementReader.IsString(a)) {
        IColorOption h = new ColorOptionConverter(strictMode)._fromJson(a, b);
        if (h != null) {
          return new PaletteItem(default(System.Text.Json.JsonElement?), b.strictMode) {type = GrapeCity.DataVisualization.Options.PaletteItemType.Color, color = h};
        }
        ThrowConversionError(a, b, GrapeCity.DataVisualization.Chart.ErrorCode.InvalidOptionValue);
        return null;
      }
      // Any other JSON kind, such as a number, boolean or nested array, is not a valid palette
      // entry.
      ThrowConversionError(a, b, GrapeCity.DataVisualization.Chart.ErrorCode.InvalidOptionValue);
      return null;
    }
  }
}
