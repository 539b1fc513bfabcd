/*
 * Adapts an XML data source to IDbCommand. ExecuteReader is the only working member: each call
 * builds an XmlDataReader over the source, whose constructor parses the source nodes into column
 * paths. Every other member returns a fixed value or ignores its input, and an assigned connection
 * is only stored.
 */
using GrapeCity.ActiveReports.Data;
using System;
using System.Data;

namespace GrapeCity.ActiveReports.Internal
{
    class XmlDataCommand : IDbCommand
    {
        private readonly XMLDataSource _source;
        /// <summary>
        /// Held only so the Connection getter returns what was set; nothing else here reads it.
        /// </summary>
        private IDbConnection _connection;

        public XmlDataCommand(XMLDataSource source)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            _source = source;
        }

        public XMLDataSource Source
        {
            get { return _source; }
        }

        public void Prepare()
        {
            
        }

        public void Cancel()
        {
            
        }

        public IDbDataParameter CreateParameter()
        {
            // No parameters can be created, so this returns null.
            return null;
        }

        public int ExecuteNonQuery()
        {
            return 0;
        }

        public IDataReader ExecuteReader()
        {
            // Defaults to CloseConnection, but the overload below ignores the behavior.
            return ExecuteReader(CommandBehavior.CloseConnection);
        }

        public IDataReader ExecuteReader(CommandBehavior behavior)
        {
            // A new reader per call rebuilds the column list from the source nodes and calls
            // InitializeValues on the source again.
            return new XmlDataReader(_source);
        }

        public object ExecuteScalar()
        {
            return null;
        }

        public IDbConnection Connection
        {
            get
            {
                return _connection;
            }
            set
            {
                _connection = value;
            }
        }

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
                // Null, not an empty collection, because XML commands take no parameters.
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

        /// <summary>
        /// Does nothing; the source is not released here.
        /// </summary>
        public void Dispose()
        {
            
        }
    }
}
