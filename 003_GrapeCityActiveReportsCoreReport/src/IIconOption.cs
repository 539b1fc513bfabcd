/*
 * Extends BackgroundStyle with a settable iconColor of type IColorOption.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IIconOption : BackgroundStyle
    {
        IColorOption iconColor { get; set; }
    }
}
