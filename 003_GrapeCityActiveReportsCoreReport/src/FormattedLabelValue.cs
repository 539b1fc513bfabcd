/*
 * Pairs a nullable number with its display text and rebuilds that text whenever the number is set,
 * through the constructor or the number property. With a formatter present it formats the number
 * using the stored format string; otherwise it falls back to ValueFormatter2.toString.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class FormattedLabelValue : INumericTextValue, ITextValue
    {
        private System.Nullable<double> numberValue; private readonly string formatString; private string text; private readonly IFormatter formatter;
        /// <summary>
        /// Setting Text directly does not change number, and the next assignment to number
        /// overwrites it.
        /// </summary>
        public string Text { get { return text; } set { text = value; } }
        public System.Nullable<double> number { get { return numberValue; } set { numberValue = value; UpdateText(); } }
        public string _format() { return formatString; }
        public IFormatter _stringFormatting() { return formatter; }

        /// <summary>
        /// The copy rebuilds its text from number, format and formatter, so text assigned through
        /// Text is not carried over.
        /// </summary>
        public ITextValue _clone() { return new FormattedLabelValue(number, _format(), formatter); }

        public FormattedLabelValue(System.Nullable<double> value, string format, IFormatter stringFormatting)
        {
            numberValue = value;
            formatString = format;
            formatter = stringFormatting;
            UpdateText();
        }

        private void UpdateText()
        {
            if (formatter != null) Text = formatter.format(formatString, (AggregateValue)number, null);
            else
                Text = ValueFormatter2.toString(number);
        }
    }
}
