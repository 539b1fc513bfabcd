/*
 * Stands in for a database connection over a CSV data source. It is always reported open, Open and
 * Close do nothing, and CreateCommand hands each new command the same source. Transactions are not
 * supported and return null.
 */
using GrapeCity.ActiveReports.Data;
using System.Data;

namespace GrapeCity.ActiveReports.Internal
{
    class CsvDataConnection : IDbConnection
    {
        private readonly CsvDataSource _source;

        public CsvDataConnection(CsvDataSource source)
        {
            if (source == null)
                throw new System.ArgumentNullException("source");
            _source = source;
        }

        #region IDbConnection Members

        IDbTransaction IDbConnection.BeginTransaction()
        {
            return null;
        }

        IDbTransaction IDbConnection.BeginTransaction(IsolationLevel il)
        {
            return null;
        }

        void IDbConnection.Close()
        {

        }

        void IDbConnection.ChangeDatabase(string databaseName)
        {

        }

        /// <summary>
        /// Public, while BeginTransaction, Open, Close and ChangeDatabase are explicit and
        /// reachable only through an IDbConnection reference.
        /// </summary>
        public IDbCommand CreateCommand()
        {
            return new CsvDataCommand(_source);
        }

        void IDbConnection.Open()
        {

        }

        public string ConnectionString
        {
            get
            {
                return string.Empty;
            }
            set
            {

            }
        }

        public int ConnectionTimeout
        {
            get
            {
                return 0;
            }
        }

        public string Database
        {
            get
            {
                // Reports the CSV file path, or an empty string when that path is null.
                return (_source != null) ? (_source.FilePath ?? string.Empty) : string.Empty;
            }
        }

        public ConnectionState State
        {
            get
            {
                // Always Open, since Open does nothing, so callers that check the state never need
                // to open first.
                return ConnectionState.Open;
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {

        }

        #endregion
    }
}
