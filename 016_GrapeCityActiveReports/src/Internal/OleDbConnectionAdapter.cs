/*
 * Adapts OLE DB connections: parameters are positional, multi-value parameters are expanded into
 * literals, and credentials go into provider-specific keys. The Jet and ACE Access providers take
 * the password under AccessPasswordKey; every other provider takes it under Password.
 */
using GrapeCity.ActiveReports.Rendering.DataProcessing;
using System;
using System.Data.Common;
using System.Data.OleDb;
using System.Globalization;

namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// OLE DB connection adapter
    /// </summary>
    internal class OleDbConnectionAdapter : DbConnectionAdapterBase
    {
        const string AccessPasswordKey = "Jet OLEDB:Database Password";

        public static readonly OleDbConnectionAdapter Instance = new OleDbConnectionAdapter();

        public OleDbConnectionAdapter() : base(1) { }

        /// <summary>
        /// The name is ignored. Every ? in the query matches, so values are bound by position
        /// rather than by name.
        /// </summary>
        protected override string CreateParameterNamePattern(string parameterName)
        {
            // '?' means positional parameter. It's necessary to replace it only
            return "(\\?)";
        }

        /// <summary>
        /// Each value becomes a literal and the literals are joined by commas. For example, [1, 2]
        /// gives 1,2 and ["a", "b"] gives 'a','b'.
        /// </summary>
        protected override string MultivalueParameterValueToString(object[] value)
        {
            return String.Join(",", Array.ConvertAll(value, ParameterValueToString));
        }

        public override bool IsCredentialsSupported => true;

        public override void SetCredentials(DbConnection connection, LoginPasswordCredentials credentials)
        {
            var builder = OleDbFactory.Instance.CreateConnectionStringBuilder();
            builder.ConnectionString = connection.ConnectionString;
            builder["User Id"] = credentials.Login;
            // Provider is read to choose the password key, using a case-insensitive substring
            // search.
            string provider = builder["Provider"].ToString();
            // Microsoft OLE DB Provider for Access password key is "Jet OLEDB:Database Password", 
            // Microsoft Access Database Engine OLE DB Provider password key is just "Password"
            if (provider.IndexOf("Microsoft.Jet.OLEDB.4.0", StringComparison.InvariantCultureIgnoreCase) >= 0 ||
                provider.IndexOf("Microsoft.ACE.OLEDB.12.0", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                builder[AccessPasswordKey] = credentials.Password;
            }
            else
            {
                builder["Password"] = credentials.Password;
            }
            connection.ConnectionString = builder.ConnectionString;
        }

        private static string ParameterValueToString(object parameterValue)
        {
            // This is true when the runtime type is int, which is printed bare using the invariant
            // culture.
            if (parameterValue.GetType().IsAssignableFrom(typeof(int)))
            {
                return Convert.ToString(parameterValue, CultureInfo.InvariantCulture);
            }

            if (parameterValue.GetType().IsAssignableFrom(typeof(DateTime)))
            {
                // DateTime is wrapped in # delimiters using the invariant culture's default
                // format. Any other value is single-quoted, with embedded quotes doubled.
                return "#" + Convert.ToString(parameterValue, CultureInfo.InvariantCulture) + "#";
            }

            return "'" + Convert.ToString(parameterValue, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
        }
    }
}
