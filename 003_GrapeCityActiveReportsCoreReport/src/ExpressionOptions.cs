/*
 * Carries an optional strict-mode flag, fixed at construction; omitting the argument leaves it
 * null rather than false.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ExpressionOptions
    {
        private System.Nullable<bool> strictModeValue ;       public System.Nullable<bool> strictMode { get => strictModeValue; private set => strictModeValue = value; }
public      ExpressionOptions    (System.Nullable<bool> isStrict = default)
{
strictMode = isStrict;
}
}
}
