/*
 * Picks a default .NET format string for a chart value: numbers, and strings that parse as
 * numbers, get "0.##", everything else gets "g".
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal static class NumericFormatHelper
    {
        private const string DefaultNumericFormat = "0.##";

        internal static string GetDefaultFormat(object dataPoint)
        {
            // Only these four boxed types count directly; a long or short value is neither numeric
            // here nor a string, so it gets "g".
            var isNumeric = dataPoint is Int32 || dataPoint is double || dataPoint is float || dataPoint is Decimal;
            
            if (!isNumeric && dataPoint is string s)
                isNumeric = int.TryParse(s, out _) || double.TryParse(s, out _) || decimal.TryParse(s, out _);
            
            // With "0.##", 3.14159 prints as 3.14 and 5.0 prints as 5.
            return isNumeric ? DefaultNumericFormat : "g";
        }
    }
}
