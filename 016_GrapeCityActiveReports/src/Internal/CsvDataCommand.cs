/*
 * Adapts a CSV data source to IDbCommand so code written against ADO.NET commands can read it.
 * ExecuteReader is the only member with an effect: each call creates a new CSV reader over the
 * shared source. Text, timeout, type, transaction and parameters are fixed values whose setters
 * discard their input.
 */
using GrapeCity.ActiveReports.Data;
using System.Data;

namespace GrapeCity.ActiveReports.Internal
{
    class CsvDataCommand : IDbCommand
    {
        /// <summary>
        /// Shared with the connection that created this command. The command never disposes it.
        /// </summary>
        private readonly CsvDataSource _source;
        public CsvDataCommand(CsvDataSource source)
        {
            if (source == null)
                throw new System.ArgumentNullException("source");
            _source = source;
        }

        public CsvDataSource Source
        {
            get { return _source; }
        }

        #region IDbCommand Members

        void IDbCommand.Prepare()
        {
         
        }

        void IDbCommand.Cancel()
        {

        }

        IDbDataParameter IDbCommand.CreateParameter()
        {
            return null;
        }

        int IDbCommand.ExecuteNonQuery()
        {
            return 0;
        }

        IDataReader IDbCommand.ExecuteReader()
        {
            // The interface overload forwards here, and the behavior flag is then ignored, so
            // CloseConnection has no effect.
            return this.ExecuteReader(CommandBehavior.CloseConnection);
        }

        public IDataReader ExecuteReader(CommandBehavior behavior)
        {
            // Each call builds a new reader, and nothing tracks or closes earlier ones.
            return new CsvDataReader(_source);
        }

        object IDbCommand.ExecuteScalar()
        {
            return null;
        }

        /// <summary>
        /// Stored so callers can read it back; nothing in this class uses it.
        /// </summary>
        public IDbConnection Connection { get; set; }

        public IDbTransaction Transaction
        {
            get
            {
                return null;
            }
            set
            {

            }
        }

        public string CommandText
        {
            get
            {
                return string.Empty;
            }
            set
            {

            }
        }

        public int CommandTimeout
        {
            get
            {
                return 0;
            }
            set
            {

            }
        }

        public CommandType CommandType
        {
            get
            {
                return CommandType.Text;
            }
            set
            {

            }
        }

        public IDataParameterCollection Parameters
        {
            get
            {
                // Null rather than an empty collection, so callers cannot add parameters through
                // it.
                return null;
            }
        }

        public UpdateRowSource UpdatedRowSource
        {
            get
            {
                return UpdateRowSource.None;
            }
            set
            {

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
