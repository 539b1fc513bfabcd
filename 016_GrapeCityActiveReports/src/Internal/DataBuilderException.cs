using System;

namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// A report's data could not be built; <c>Data["ErrorCode"]</c> tells why.
    /// </summary>
    [Serializable]
    public class DataBuilderException : Exception
    {
        public enum ErrorCodes
        {
            SubReportNotSpecified
        }
    }
}
