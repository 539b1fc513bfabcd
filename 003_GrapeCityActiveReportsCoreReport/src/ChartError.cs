/*
 * Builds chart exception messages from a fixed prefix plus an error-code message read from the
 * chart resource strings, then formats them with the caller's arguments. ChartFormatException and
 * ChartTypeException each pick a different prefix and pass their code and arguments on to
 * ChartException, which also keeps the numeric code.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Resources;
using System.Resources;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ChartFormatException : ChartException
    {
        public ChartFormatException(ErrorCode a, params object[] b) : base(ErrorMessages._errorMessage(ErrorCode.ErrorInFromJson), a, b) { }
    }

    internal class ChartException : ScriptException
    {
        public ChartException(string a, ErrorCode b, params object[] c) : base(EnumHelpers._format((a + ErrorMessages._errorMessage(b)), c))
        {
            _errorCode = (int)b;
        }

        public int _errorCode { get; private set; }
    }

    internal class ErrorMessages
    {
        /// <summary>
        /// Looks up the resource keyed by the code's string form in the resource culture; a missing
        /// entry yields an empty string, so the message then holds only the prefix.
        /// </summary>
        public static string _errorMessage(ErrorCode a)
        {
            var b = ObjectExtensions.toString(a);
            var c = GrapeCity_DataVisualization_Chart.ResourceManager.GetString(b, GrapeCity_DataVisualization_Chart.Culture);
            if (c != null)
            {
                return c;
            }
            return string.Empty;
        }
    }

    internal class ChartTypeException : ChartException
    {
        public ChartTypeException(ErrorCode a, params object[] b) : base(ErrorMessages._errorMessage(ErrorCode.ErrorToJson), a, b)
        {
        }
    }
}
