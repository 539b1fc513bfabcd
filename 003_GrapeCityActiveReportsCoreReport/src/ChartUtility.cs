using System;
using System.Globalization;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Conversions from the chart definition to chart options, and the names of the data set's fields
    /// that the chart's data builder writes and its option builders read.
    /// </summary>
    internal static class ChartUtility
    {
        private const string CategoryFieldPrefix = "CATEGORY_";
        private const string CategoryLabelPrefix = "CATEGORYLABEL_";
        private const string DetailFieldPrefix = "DETAIL_";
        private const string PointLabelToolTipPrefix = "POINTTEXT_";
        private const string UnpivotPrefix = "UNPIVOT_";

        /// <summary>
        /// A CSS color or gradient text as a color option; an empty or unreadable text gives null.
        /// </summary>
        public static IColorOption CreateColorOption(string color)
        {
            return string.IsNullOrEmpty(color) ? null : ColorOptionParser._toColorOptionFromString(color);
        }

        public static Dimension CreateValueOption(double value, ValueOptionType type)
        {
            return new LengthValue(null, null) { type = type, value = value };
        }

        /// <summary>
        /// The enum member of the same name (any case); a name T lacks gives T's default.
        /// </summary>
        public static T ParseEnum<T>(string name) where T : struct
        {
            return Enum.TryParse(name, true, out T result) ? result : default(T);
        }

        public static double ConvertToDouble(object value)
        {
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Null, an empty text or a text that is no number gives null.
        /// </summary>
        public static double? ConvertToNullableDouble(object value)
        {
            if (value == null)
                return null;
            if (value is string text)
                return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double parsed) ? parsed : (double?)null;
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        public static string GetCategoryFieldName(string name) => CategoryFieldPrefix + name;

        public static string GetCategoryLabelName(string name) => CategoryLabelPrefix + name;

        public static string GetDetailFieldName(string name) => DetailFieldPrefix + name;

        public static string GetPointLabelToolTipName(string name) => PointLabelToolTipPrefix + name;

        public static string GetUnpivotName(string plotName) => UnpivotPrefix + plotName;
    }
}
