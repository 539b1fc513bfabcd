/*
 * Pairs a provider name and connection string with a user name and password. SetCredentials stores
 * the two credentials beside the connection string and returns that string unchanged, so they are
 * never merged into it.
 */
namespace GrapeCity.ActiveReports.Internal
{
    sealed class ConnectionCredentials : System.MarshalByRefObject, Data.IDbConnectionProperties
    {
        internal ConnectionCredentials(string providerName, string connectionString)
        {
            this.ProviderName = providerName;
            this.ConnectionString = connectionString;
        }

        public string ProviderName { get; }

        public string ConnectionString { get; }

        public string SetCredentials(string userName, string password)
        {
            this.UserName = userName;
            this.Password = password;
            return this.ConnectionString;
        }

        public string UserName { get; private set; }

        public string Password { get; private set; }
    }
}
