using System;
using System.Globalization;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Formats a chart's values with .NET format strings in the culture of the report item's language
    /// (the invariant culture when the item names none).
    /// </summary>
    public class TextLayoutService : ITextLayoutService
    {
        private readonly CultureInfo culture;

        public TextLayoutService(string language)
        {
            culture = string.IsNullOrEmpty(language) ? CultureInfo.InvariantCulture : CultureInfo.GetCultureInfo(language);
        }

        public ITextLayoutService GetTextLayoutService(RenderComponent.IChart chart)
        {
            return this;
        }

        public string Format(object value, string format)
        {
            return value is IFormattable formattable ? formattable.ToString(format, culture) : Convert.ToString(value, culture);
        }
    }
}
