/*
 * Carries the inputs a handler needs to supply credentials for a data source. Every value is fixed
 * at construction and exposed read-only.
 */
using System;
using System.ComponentModel;

namespace GrapeCity.ActiveReports.Data.Internal
{
    /// <summary>
    /// Event args for locating the credentials of a data source.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class LocateCredentialsEventArgs : MarshalByRefObject
    {
        public IDbConnectionProperties DataSource { get; }

        public string ReportPath { get; }
        public string PromptText { get; }
        public string Name { get; }

        /// <summary>
        /// Internal, so only this assembly creates it. Name is null when omitted.
        /// </summary>
        internal LocateCredentialsEventArgs(IDbConnectionProperties dataSource, string reportPath, string promptText, string name = null)
        {
            DataSource = dataSource;
            ReportPath = reportPath;
            PromptText = promptText;
            Name = name;
        }
    }
}
