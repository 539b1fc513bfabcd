/*
 * A lightness range given by minimum and maximum lightness values, both as doubles.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface ILightnessRangeOption
    {
        double minLightness { get; }

        double maxLightness { get; }
    }
}
