/*
 * Clones a color option by checking its runtime type and passing it to the matching cloner for
 * pattern fills, solid colors, linear gradients or radial gradients.
 */
using GrapeCity.DataVisualization.Chart;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ColorOptionCloner : ICloneFactory<IColorOption>
    {
        public IColorOption _cloneOf(IColorOption a)
        {
            // Checks run in this order, so an object that matches more than one type goes to the
            // first matching cloner.
            if (a is PatternFill2)
            {
                return PatternOptionCloner.Instance._cloneOf((PatternFill2)a);
            }
            if (a is IColorValue)
            {
                return SolidColorCloner.Instance._cloneOf((IColorValue)a);
            }
            if (a is LinearGradientOption)
            {
                return LinearGradientCloner.Instance._cloneOf((LinearGradientOption)a);
            }
            if (a is RadialGradientOption)
            {
                return RadialGradientCloner.Instance._cloneOf((RadialGradientOption)a);
            }
            // Reached for any other type, and also for null, because an is check on null is false.
            throw new ChartException2((ErrorCode)ChartDataLoader.GetIntValue(6));
        }
        public static readonly ColorOptionCloner _colorOptionCloneMarker = new ColorOptionCloner();
    }
}
