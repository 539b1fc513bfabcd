/*
 * Hands out colors from a palette provider by a running index that starts at 0. Next returns the
 * color at the current index and moves the index on only when asked, so Next(false) peeks without
 * consuming a color. Two iterators are equal when their providers hold equal color options,
 * whatever their positions.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ColorIteratorImpl : IColorIterator
    {
        private readonly IPaletteColorProvider _provider;
        private double _index;

        public ColorIteratorImpl(IPaletteColorProvider provider)
        {
            _provider = provider;
            _index = 0;
        }

        /// <summary>
        /// The color comes from the index as it was before any increment. With _index at 2,
        /// Next(true) returns color 2 and leaves the index at 3, while Next(false) returns color 2
        /// and leaves it at 2.
        /// </summary>
        public IColor Next(bool advance)
        {
            double current = _index;
            if (advance)
            {
                _index += 1;
            }
            return _provider._colorWithIndex(current);
        }

        public bool _equalsWith(IColorIterator other)
        {
            if ((object)other == this)
            {
                return true;
            }

            // Only the providers are compared, so two iterators at different positions over equal
            // palettes count as equal.
            if (other is ColorIteratorImpl iterator)
            {
                return PaletteColorProviderEqualityComparer._paletteColorProviderEqualityComparer._equalsWith(_provider, iterator._provider);
            }

            return false;
        }
    }
}
