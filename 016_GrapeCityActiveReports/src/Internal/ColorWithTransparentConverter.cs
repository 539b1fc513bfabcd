/*
 * Same color conversion, but Transparent stays in the standard-values list.
 */
namespace GrapeCity.ActiveReports.Internal
{
    internal sealed class ColorWithTransparentConverter : ColorConverter
    {
        public ColorWithTransparentConverter() : base(true)
        {
        }
    }
}
