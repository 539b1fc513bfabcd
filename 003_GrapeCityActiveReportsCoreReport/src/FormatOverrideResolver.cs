/*
 * Supplies the default format string and format type for an expression. It prefers a fixed format
 * object and falls back to another provider when that object, or the needed field on it, is null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class FormatOverrideResolver : IDefaultFormatProvider, IInterfaceQuery
    {
        private readonly IFormat _format;
        private readonly IDefaultFormatProvider _fallback;

        public FormatOverrideResolver(IFormat format, IDefaultFormatProvider fallback)
        {
            _format = format;
            _fallback = fallback;
        }

        public string _getDefaultFormat(IExpressionSyntax expression)
        {
            // The value and the type are overridden independently. A format that sets only a type
            // still takes its value from _fallback, and the reverse also holds.
            if (_format != null)
            {
                if (_format.value != null)
                {
                    return _format.value;
                }
            }

            return _fallback._getDefaultFormat(expression);
        }

        public string _getDefaultFormatType()
        {
            if (_format != null)
            {
                if (_format.type != null)
                {
                    return _format.type;
                }
            }

            return _fallback._getDefaultFormatType();
        }

        /// <summary>
        /// No override applies to string formatting, so the fallback's formatter is returned as it
        /// is.
        /// </summary>
        public IFormatter _getStringFormatting()
        {
            return _fallback._getStringFormatting();
        }

        public IInterfaceQuery queryInterface(string name)
        {
            // Only this exact name yields the resolver itself; any other name gives null.
            if (name == "GrapeCity.ActiveReports.Core.ReportItems.Chart.Internal.FormatText")
            {
                return this;
            }

            return null;
        }
    }
}
