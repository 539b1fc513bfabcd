namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Calendar checks of the date axis's steppers.
    /// </summary>
    internal static class DateArithmetic
    {
        /// <summary>True when the date is the last day of its month.</summary>
        public static bool _isMonthLastDay(ScriptDate date)
        {
            ScriptDate next = new ScriptDate(date.valueOf(), null);
            next.setDate(next.getDate() + 1);
            return next.getMonth() != date.getMonth();
        }
    }
}
