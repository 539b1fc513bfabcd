namespace GrapeCity.ActiveReports.Data
{
    /// <summary>
    /// Whether the host is asked for the user name and password of a database source.
    /// </summary>
    public enum CredentialsMode
    {
        /// <summary>Asked when the connection string has none.</summary>
        FromDataSource,
        /// <summary>Always asked.</summary>
        Prompt,
        /// <summary>Never asked.</summary>
        NoCredentials
    }
}
