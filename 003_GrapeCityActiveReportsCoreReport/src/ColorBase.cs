/*
 * Base for colors with an alpha channel: the constructor bounds alpha through _clamp, and each
 * subclass supplies its own CSS text.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal abstract class ColorBase : IAlphaColor {
    private double alpha;public abstract string _toCss();
    public double _alpha{ get{return alpha;} set{alpha=value;}}
    public ColorBase(double alphaValue=1d){_alpha=(double)MathHelpers._clamp(alphaValue,ChartDataLoader.GetDoubleValue(0),ChartDataLoader.GetDoubleValue(1));}}}
