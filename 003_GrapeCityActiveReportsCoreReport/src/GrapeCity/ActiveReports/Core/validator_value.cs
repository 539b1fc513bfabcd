/*
 * Chart option validators, each overriding ValidatorBase.validate to take a raw option value, its
 * name and the owning target, and to return a cleaned value. Invalid input goes to ReportErrors
 * with an error code from ChartDataLoader, and the validator then either drops it, clamps it,
 * substitutes a default or returns it unchanged. Several list validators edit the caller's list or
 * its items in place. Others build a new list, so callers should use the return value rather than
 * the argument. The thresholds and error codes come from ChartDataLoader lookups, so their
 * concrete values are not visible here.
 */
namespace GrapeCity.ActiveReports.Core
{
    namespace ReportItems.Chart.Legends
    {
        using GrapeCity.DataVisualization.Chart;
        using System;
        using System.Collections.Generic;
        using Number = System.Nullable<double>;

        /// <summary>
        /// Accepts a nullable double unless it is NaN or equals the loader-supplied value at index
        /// 0.
        /// </summary>
        internal class NullableDoubleValidator2 : ValidatorBase<Number>
        {
            public NullableDoubleValidator2(bool required) : base(required)
            {
            }

            /// <summary>
            /// A missing value returns null silently. A NaN value, or one equal to the excluded
            /// value, is reported and also becomes null.
            /// </summary>
            public override Number validate(Number val, string name, object target)
            {
                if (!val.HasValue)
                {
                    return null;
                }

                if (!DoubleHelper.isNaN(val))
                {
                    if (val != ChartDataLoader.GetDoubleValue(0))
                    {
                        return val;
                    }
                }

                ReportErrors(val, name, target, (ErrorCode) ChartDataLoader.GetIntValue(18));
                return null;
            }
        }

        /// <summary>
        /// Clamps every non-null entry of a list into the range given by the loader values at
        /// indices 30 and 31.
        /// </summary>
        internal class NullableDoubleListValidator : ValidatorBase<List<Number>>
        {
            public NullableDoubleListValidator(bool required = true) : base(required)
            {
            }

            /// <summary>
            /// The list is edited in place and the same instance is returned. Null entries are
            /// skipped and stay in the list.
            /// </summary>
            public override List<Number> validate(List<Number> val, string name, object target)
            {
                // A null list becomes a fresh empty list without any report.
                if (val == null)
                {
                    return new List<Number>();
                }

                for (int i = 0; i < val.Count; i ++)
                {
                    Number v = val[i];
                    if (!v.HasValue)
                    {
                        continue;
                    }

                    // An out-of-range entry is reported together with the bound it broke, then
                    // replaced by that bound.
                    if (v < ChartDataLoader.GetIntValue(30))
                    {
                        ReportErrors(v, name, target, (ErrorCode) ChartDataLoader.GetIntValue(25), ChartDataLoader.GetIntValue(30));
                        val[i] = ChartDataLoader.GetIntValue(30);
                    }
                    else if (v > ChartDataLoader.GetIntValue(31))
                    {
                        ReportErrors(v, name, target, (ErrorCode) ChartDataLoader.GetIntValue(26), ChartDataLoader.GetIntValue(31));
                        val[i] = ChartDataLoader.GetIntValue(31);
                    }
                }

                return val;
            }
        }

        /// <summary>
        /// Unlike NullableDoubleValidator2, a null value is treated as an error here and is
        /// reported rather than silently passed through.
        /// </summary>
        internal class NullableDoubleRangeValidator : ValidatorBase<Number>
        {
            public NullableDoubleRangeValidator(bool required) : base(required)
            {
            }

            public override Number validate(Number val, string name, object target)
            {
                if (val.HasValue && !DoubleHelper.isNaN(val))
                {
                    // A value must be greater than the loader-supplied lower value and must not
                    // equal 1. Anything else, including NaN, yields null.
                    if (val > ChartDataLoader.GetDoubleValue(0) && val != 1)
                    {
                        return val;
                    }
                }

                ReportErrors(val, name, target, (ErrorCode) ChartDataLoader.GetIntValue(74));
                return null;
            }
        }

        /// <summary>
        /// Trims each string and drops null and empty results without reporting anything.
        /// </summary>
        internal class StringListTrimValidator : ValidatorBase<List<string>>
        {
            public StringListTrimValidator(bool required = true) : base(required)
            {
            }

            public override List<string> validate(List<string> val, string name, object target)
            {
                if (val == null)
                {
                    return new List<string>();
                }

                // Maps into a new list, so the caller's list is left untouched. Null items stay
                // null so the filter below can remove them.
                List<string> trim(List<string> l) => ArrayExtensions.Map(l, (s) => s == null ? null : StringExtensions.trim(s));
                val = trim(val);
                // For example, [" a ", null, "  "] becomes ["a"].
                return ArrayExtensions.filter(val, (s) => s != null && s != "");
            }
        }

        /// <summary>
        /// Cleans a palette list by dropping null and duplicate entries, then adds the default
        /// palette when the input has no type-0 item.
        /// </summary>
        internal class PaletteListValidator : ValidatorBase<List<PaletteColor>>
        {
            /// <summary>
            /// Decides what a null input yields: the default palette when true, or null when false.
            /// </summary>
            private bool _space;

            public PaletteListValidator(bool required, bool space = true) : base(required)
            {
                _space = space;
            }

            public override List<PaletteColor> validate(List<PaletteColor> val, string name, object target)
            {
                if (val == null)
                {
                    if (_space)
                    {
                        return toPaletteColorOptions();
                    }

                    return null;
                }

                List<PaletteColor> result = new List<PaletteColor>();
                // Cleared as soon as any type-0 item is seen. If it stays set, the default palette
                // entries are appended after the validated items.
                var needToUnshift = true;
                foreach (PaletteColor v in val)
                {
                    if (v == null)
                    {
                        ReportErrors(v, name, target, (ErrorCode) ChartDataLoader.GetIntValue(16));
                        continue;
                    }

                    // Type-0 items are the same kind that toPaletteColorOptions produces.
                    if ((int) v.type == 0)
                    {
                        needToUnshift = false;
                    }

                    // A rejected duplicate is reported and skipped. The earlier entry is kept, so
                    // the first occurrence wins.
                    if (!checkExistence(v, result))
                    {
                        ReportErrors(v, name, target, (ErrorCode) ChartDataLoader.GetIntValue(17));
                        continue;
                    }

                    ArrayExtensions.Push(result, v);
                }

                if (needToUnshift)
                {
                    ArrayExtensions.Push(result, ArrayExtensions.toArray(toPaletteColorOptions()));
                }

                return result;
            }

            /// <summary>
            /// Builds type-0 palette items by parsing each color string that PaletteProvider
            /// returns for the named palette.
            /// </summary>
            private List<PaletteColor> toPaletteColorOptions()
            {
                var source = PaletteProvider.getPaletteColors(TextResources.DecodeText("", 60098));
                List<PaletteColor> result = new List<PaletteColor>();
                foreach (string item in source)
                {
                    var opt = new PaletteItem(null, null) { color = ColorOptionParser._toColorOptionFromString(item, null), type = 0 };
                    ArrayExtensions.Push(result, opt);
                }

                return result;
            }

            /// <summary>
            /// Returns false only when val would duplicate an existing entry. Type-0 items always
            /// pass.
            /// </summary>
            private bool checkExistence(PaletteColor val, List<PaletteColor> v)
            {
                if ((int) val.type == 0)
                {
                    return true;
                }

                foreach (PaletteColor current in v)
                {
                    // Only type-1 entries already in the result are compared. The data comparison
                    // uses DataValueEqualityComparer, so equality follows that comparer rather
                    // than reference identity.
                    if ((int) current.type != 1)
                    {
                        continue;
                    }

                    if (DataValueEqualityComparer._dataValueTypeEqualityComparer._equalsWith(current.data, val.data))
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Builds a new list of trimmed color strings. The decoded keyword at resource 61772 is
        /// kept verbatim, and other strings are kept only if ColorUtilities can read them as a
        /// color.
        /// </summary>
        internal class StringListValidator2 : ValidatorBase<List<string>>
        {
            public StringListValidator2(bool required = true) : base(required)
            {
            }

            public override List<string> validate(List<string> val, string name, object target)
            {
                if (val == null)
                {
                    return new List<string>();
                }

                List<string> result = new List<string>();
                foreach (string item in val)
                {
                    var s = item == null ? null as string : StringExtensions.trim(item);
                    if (s != null && s != "")
                    {
                        // The keyword is matched after trimming, so surrounding whitespace around
                        // it is accepted.
                        if (s == TextResources.DecodeText("", 61772))
                        {
                            ArrayExtensions.Push(result, TextResources.DecodeText("", 61772));
                        }
                        else if (ColorUtilities._toStringColor(s, null) == null)
                        {
                            ReportErrors(s, name, target, (ErrorCode) ChartDataLoader.GetIntValue(17));
                        }
                        else
                        {
                            ArrayExtensions.Push(result, s);
                        }
                    }
                    else if (GetStrictMode(target).HasValue)
                    {
                        // Null or blank items are always dropped. They are reported only when
                        // GetStrictMode returns a value for the target.
                        ReportErrors(s, name, target, (ErrorCode) ChartDataLoader.GetIntValue(16));
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Validates a pattern string, either as an expression split on a decoded separator or as a
        /// key into the default Excel pattern table.
        /// </summary>
        internal class PathPatternValidator : ValidatorBase<string>
        {
            public PathPatternValidator(bool required = true) : base(required)
            {
            }

            public override string validate(string val, string name, object target)
            {
                // A null pattern becomes the table entry for "#0", joined and prefixed with "=".
                if (val == null)
                {
                    return defaultPattern();
                }

                List<string> subs = StringExtensions.split(val, TextResources.DecodeText("", 59540));
                // The split form is accepted only with the loader-given piece count, an empty
                // first piece, and a second piece that ChartPathBuilder can turn into a path. In
                // that case the original string is returned unchanged.
                if (subs.Count == ChartDataLoader.GetIntValue(3))
                {
                    string first = ArrayExtensions.Get(subs, 0), second = ArrayExtensions.Get(subs, 1);
                    if (first == "" && ((ChartPathBuilder._defaultPathBuilder._buildPathFromExpression(second)) != null))
                    {
                        return val;
                    }
                }
                else
                {
                    // A table hit returns "=" plus the joined characters. For example, a key
                    // mapping to ["a","b"] returns "=ab".
                    List<string> groupChars = DictionaryExtensions.GetOrDefault(ExcelPatternTable.defaultExcelPattern.pattern, val);
                    if (groupChars != null)
                    {
                        return "=" + ArrayExtensions.Join(groupChars, "");
                    }
                }

                // Failures are reported, but the original string is still returned rather than
                // null.
                ReportErrors(val, name, target, (ErrorCode) ChartDataLoader.GetIntValue(17));
                return val;
            }

            private string defaultPattern()
            {
                return "=" + ArrayExtensions.Join(DictionaryExtensions.GetOrDefault(ExcelPatternTable.defaultExcelPattern.pattern, "#0"), "");
            }
        }

        /// <summary>
        /// Assigns missing grid positions and drops options that share a row and column with an
        /// earlier accepted option.
        /// </summary>
        internal class GridCellListValidator : ValidatorBase<List<PlotAreaOption>>
        {
            public GridCellListValidator(bool required) : base(required)
            {
            }

            public override List<PlotAreaOption> validate(List<PlotAreaOption> val, string name, object target)
            {
                List<PlotAreaOption> result = new List<PlotAreaOption>();
                // Null and empty input both give a new empty list.
                if (val == null || val.Count == 0)
                {
                    return result;
                }

                int First = 0;
                for (int i = 0; i < val.Count; i++)
                {
                    // The caller's option objects are mutated, so defaults written here stay on
                    // them even when the option is later dropped.
                    PlotAreaOption l = ArrayExtensions.Get(val, i);
                    // A missing row defaults to the item's index and a missing column to 0. Two
                    // options with no positions therefore land at rows 0 and 1, both in column 0.
                    if (l.row == null)
                    {
                        l.row = i;
                    }

                    if (l.column == null)
                    {
                        l.column = First;
                    }

                    var isInval = false;
                    // Each duplicate pair found triggers a report. The later option is the one
                    // left out.
                    foreach (PlotAreaOption item in result)
                    {
                        int? lv, rv;

                        if ((lv = item.row) == (rv = l.row))
                        {
                            if ((lv = item.column) == (rv = l.column))
                            {
                                ReportErrors(result, name, target, (ErrorCode) ChartDataLoader.GetIntValue(75));
                                isInval = true;
                            }
                        }
                    }

                    if (isInval)
                    {
                        continue;
                    }

                    ArrayExtensions.Push(result, l);
                }

                return result;
            }
        }

        /// <summary>
        /// Walks the list from the end and checks each non-null dimension whose type is not the
        /// skipped kind. The list is modified in place and returned.
        /// </summary>
        internal class ValueRangeListValidator : ValidatorBase<List<Dimension>>
        {
            public ValueRangeListValidator(bool required = true) : base(required)
            {
            }

            public override List<Dimension> validate(List<Dimension> val, string name, object target)
            {
                // The list is dereferenced without a null check, so the argument must not be null.
                for (int i = val.Count - 1; i >= 0; i--)
                {
                    var current = ArrayExtensions.Get(val, i);
                    if (current == null || (int) current.type == ChartDataLoader.GetIntValue(14))
                    {
                        continue;
                    }

                    // Values of this type are clamped between two loader bounds, and the side that
                    // failed is passed to ValidateBounds (-1 for low, 1 for high).
                    if ((int) current.type == ChartDataLoader.GetIntValue(3))
                    {
                        if (current.value < ChartDataLoader.GetDoubleValue(26))
                        {
                            ValidateBounds(current, true, name, target, -1, null);
                            current.value = ChartDataLoader.GetDoubleValue(26);
                        }
                        else if (current.value > ChartDataLoader.GetDoubleValue(1))
                        {
                            ValidateBounds(current, true, name, target, null, 1);
                            current.value = ChartDataLoader.GetDoubleValue(1);
                        }
                    }
                    else
                    {
                        // Other types are passed to ValidateBounds with no bound information.
                        // Their value is not changed here.
                        ValidateBounds(current, false, name, target, null, null);
                    }
                }

                return val;
            }
        }

        /// <summary>
        /// Normalizes an angle into a loader-defined window. NaN is reported and null is returned
        /// instead.
        /// </summary>
        internal class NullableDoubleAngleValidator : ValidatorBase<Number>
        {
            public NullableDoubleAngleValidator(bool required = true) : base(required)
            {
            }

            public override Number validate(Number val, string name, object target)
            {
                if (!val.HasValue)
                {
                    return null;
                }

                if (!DoubleHelper.isNaN(val))
                {
                    // toRange first wraps the angle by whole periods, and the two adjustments
                    // below then shift it once more into the final window.
                    double degree = toRange(val.Value);
                    if (degree <= ChartDataLoader.GetDoubleValue(91))
                    {
                        degree += ChartDataLoader.GetDoubleValue(20);
                    }

                    if (degree > ChartDataLoader.GetDoubleValue(18))
                    {
                        degree -= ChartDataLoader.GetDoubleValue(20);
                    }

                    return degree;
                }

                ReportErrors(val, name, target, (ErrorCode) ChartDataLoader.GetIntValue(20), val);
                return null;
            }

            private double toRange(double degree)
            {
                // Repeatedly adds or subtracts the period until the angle lies between the two
                // bounds. Each pass moves by one period, so very large inputs take many
                // iterations.
                while (degree < ChartDataLoader.GetDoubleValue(61) || degree > ChartDataLoader.GetDoubleValue(20))
                {
                    if (degree < ChartDataLoader.GetDoubleValue(61))
                    {
                        degree += ChartDataLoader.GetDoubleValue(19);
                    }

                    if (degree > ChartDataLoader.GetDoubleValue(20))
                    {
                        degree -= ChartDataLoader.GetDoubleValue(19);
                    }
                }

                return degree;
            }
        }
    }
}
