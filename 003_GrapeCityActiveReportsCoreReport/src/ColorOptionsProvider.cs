/*
 * Gives palette colors by index, cycling through the palette entries that carry no data and have
 * the default type. Each full pass over the options picks the next tint value for the colors that
 * are returned. Solid colors, gradient stops and pattern backgrounds are tinted, and the pattern
 * itself and the gradient geometry are kept. An empty option list, a color that cannot be
 * converted or an unknown color kind yields DefaultColor. The equality comparer treats two
 * providers as equal when their option lists are equal.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ColorOptionsProvider : IPaletteColorProvider
    {
        private static readonly ISolidColor DefaultColor = new ChartColor(TextResources.DecodeText("", 59744));

        /// <summary>
        /// Five tint steps, chosen by pass number modulo 5; the first pass uses the literal 0
        /// entry.
        /// </summary>
        private static readonly List<double> TintValues = new List<double>
        {
            0,
            ChartDataLoader.GetDoubleValue(64),
            ChartDataLoader.GetDoubleValue(29),
            ChartDataLoader.GetDoubleValue(65),
            ChartDataLoader.GetDoubleValue(34)
        };

        public ColorOptionsProvider(List<PaletteColor> palette)
        {
            _colorOptions = CollectColorOptions(palette);
        }

        public List<IColorOption> _colorOptions { get; private set; }

        private List<IColorOption> CollectColorOptions(List<PaletteColor> palette)
        {
            var result = new List<IColorOption>();
            foreach (var item in palette)
            {
                if (item.data == null)
                {
                    // Only entries with no data and the default type are kept here; entries with
                    // data or a type are the ones ColorWithValueProvider keeps.
                    if (item.type == default)
                    {
                        ArrayExtensions.Push(result, new IColorOption[] { item.color });
                    }
                }
            }
            return result;
        }

        private IColor ApplyTint(IColor color, double index)
        {
            if (color is ChartColor solid)
            {
                return TintSolid(solid.color, index);
            }

            if (color is LinearGradient linear)
            {
                return TintLinear(linear, index);
            }

            if (color is RadialGradient radial)
            {
                return TintRadial(radial, index);
            }

            if (color is PatternFill pattern)
            {
                return TintPattern(pattern, index);
            }

            // Any other color kind is not tinted and is replaced by DefaultColor.
            return DefaultColor;
        }

        private IPatternColor TintPattern(IPatternColor color, double index)
        {
            return new PatternFill(ApplyTint(color.backgroundColor, index), color.pattern);
        }

        private ISolidColor TintSolid(string color, double index)
        {
            var baseColor = new ChartColor(color);
            // The tint depends on how many full passes the index has made. With 3 options and
            // index 7, floor(7/3) = 2 picks TintValues[2 % 5], while indexes 0 to 2 pick
            // TintValues[0].
            double tint = ArrayExtensions.Get(TintValues, MathHelper.floor(new double?(index / _colorOptions.Count)) % TintValues.Count);
            return ColorUtilities._buildColorByTint(baseColor, tint) as ISolidColor;
        }

        private ILinearGradient TintLinear(ILinearGradient color, double index)
        {
            var stops = new List<IColorStop>();
            foreach (var stop in color.colorStops)
            {
                // Each stop keeps its position, and only its color is tinted with the same index.
                ArrayExtensions.Push(stops, new IColorStop[] { new ColorStop(TintSolid(stop.color, index).color, stop.Stop) });
            }
            return LinearGradient._cloneWithColorStops(color as LinearGradient, stops);
        }

        private IRadialGradient TintRadial(IRadialGradient color, double index)
        {
            var stops = new List<IColorStop>();
            foreach (var stop in color.colorStops)
            {
                ArrayExtensions.Push(stops, new IColorStop[] { new ColorStop(TintSolid(stop.color, index).color, stop.Stop) });
            }
            return new RadialGradient(color.center, color.radius, color.focus, color.focusRadius, stops);
        }

        public IColor _defaultColor()
        {
            // Index 0 selects the first option with the first tint entry.
            return _colorWithIndex(0);
        }

        public IColor _colorWithIndex(double index)
        {
            if (_colorOptions == null || _colorOptions.Count == 0)
            {
                return DefaultColor;
            }

            // The option is picked by index modulo the option count. With 3 options, index 7 picks
            // option 1, and the full index is then passed on to pick the tint.
            var color = ChartOptionConverter._colorFromOption(ArrayExtensions.Get(_colorOptions, index % _colorOptions.Count));
            if (color == null)
            {
                return DefaultColor;
            }

            return ApplyTint(color, index);
        }
    }

    internal class PaletteColorProviderEqualityComparer : IValueEquality<IPaletteColorProvider>
    {
        public static readonly PaletteColorProviderEqualityComparer _paletteColorProviderEqualityComparer = new PaletteColorProviderEqualityComparer();

        /// <summary>
        /// Two nulls are equal, a single null is not, and the same instance short-circuits;
        /// otherwise the option lists are compared.
        /// </summary>
        public bool _equalsWith(IPaletteColorProvider a, IPaletteColorProvider b)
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

            return ColorOptionEqualityComparer._colorOptionArrayEqualityComparer._equalsWith(a._colorOptions, b._colorOptions);
        }
    }
}
