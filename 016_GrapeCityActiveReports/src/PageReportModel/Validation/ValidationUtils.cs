using System;

namespace GrapeCity.ActiveReports.PageReportModel.Validation
{
    /// <summary>
    /// Checks of values that model properties are set to.
    /// </summary>
    public static class ValidationUtils
    {
        /// <summary>Throws when the value is not a number from <paramref name="min"/> to <paramref name="max"/>.</summary>
        public static void ValidateDouble(double value, double min, double max)
        {
            if (double.IsNaN(value) || value < min || value > max)
                throw new ArgumentOutOfRangeException(nameof(value), value, $"The value must be from {min} to {max}.");
        }
    }
}
