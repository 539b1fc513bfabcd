using System;

namespace GrapeCity.ActiveReports.AR.Data
{
    /// <summary>
    /// A data source of a section report could not give its data.
    /// </summary>
    [Serializable]
    public class DataSourceException : Exception
    {
        public enum Codes
        {
            General
        }

        public DataSourceException(Codes code, string message) : base(message)
        {
            Code = code;
        }

        public Codes Code { get; }
    }
}
