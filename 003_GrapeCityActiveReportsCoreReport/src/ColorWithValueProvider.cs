/*
 * Maps aggregate values to colors using palette entries that carry data or a non-default type. A
 * provider's own entries come first in its list. Its parent's value entries that are not already
 * present are appended after them, so the provider's own entries take precedence. A lookup returns
 * the color of the first entry whose data matches the value, or null when none does. The equality
 * comparer compares the merged entry lists.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ColorWithValueProvider : IValueColorProvider
    {
        public ColorWithValueProvider(IValueColorProvider parent, List<PaletteColor> palette)
        {
            _colorWithValueOptions = MergeOptions(parent, palette);
        }

        public List<PaletteColor> _colorWithValueOptions { get; private set; }

        private PaletteColor FindOption(AggregateValue value, List<PaletteColor> options)
        {
            foreach (var option in options)
            {
                // The first match in list order wins, so an entry from this palette shadows a
                // matching entry from the parent.
                if (ChartOptionConverter._isDataEqualsConfigData(value, option.data))
                {
                    return option;
                }
            }
            return null;
        }

        private List<PaletteColor> MergeOptions(IValueColorProvider parent, List<PaletteColor> palette)
        {
            var result = new List<PaletteColor>();
            foreach (var item in palette)
            {
                if (item.data != null || item.type != default)
                {
                    ArrayExtensions.Push(result, new PaletteColor[] { item });
                }
            }

            if (parent != null)
            {
                foreach (var option in parent._colorWithValueOptions)
                {
                    // Parent entries without data and with the default type are skipped.
                    if (option.data == null && option.type == default)
                    {
                        continue;
                    }

                    // An entry is skipped when one with the same type and == equal data is already
                    // in the result, which also drops repeated entries among the parent's own
                    // list.
                    if (PolygonHelper.FindFirst(result, item => item.type == option.type && item.data == option.data) == null)
                    {
                        ArrayExtensions.Push(result, new PaletteColor[] { option });
                    }
                }
            }

            return result;
        }

        public IColor _colorWithValue(AggregateValue value)
        {
            var option = FindOption(value, _colorWithValueOptions);
            if (option != null)
            {
                return ChartOptionConverter._colorFromOption(option.color);
            }
            // Null signals that no entry matches this value.
            return null;
        }
    }

    internal class ValueColorProviderEqualityComparer : IValueEquality<IValueColorProvider>
    {
        public static readonly ValueColorProviderEqualityComparer _valueColorProviderEqualityComparer = new ValueColorProviderEqualityComparer();

        public bool _equalsWith(IValueColorProvider a, IValueColorProvider b)
        {
            if (a == null && b == null)
            {
                return true;
            }

            if (a == null || b == null)
            {
                return false;
            }

            if ((object)a == b)
            {
                return true;
            }

            // Null and same-instance cases are settled first; otherwise the merged entry lists of
            // the two providers are compared.
            return PaletteItemEqualityComparer._paletteItemOptionArrayEqualityComparer._equalsWith(a._colorWithValueOptions, b._colorWithValueOptions);
        }
    }
}
