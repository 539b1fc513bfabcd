/*
 * Presents an XML data source as an always-open IDbConnection whose commands all share that
 * source. Opening, closing, changing the database and starting transactions either do nothing or
 * return null.
 */
using GrapeCity.ActiveReports.Data;
using System;
using System.Data;

namespace GrapeCity.ActiveReports.Internal
{
    class XmlDataConnection : IDbConnection
    {
        private readonly XMLDataSource _source;
        public XmlDataConnection(XMLDataSource source)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            // The source is known to be non-null from here on, so Database and CreateCommand use
            // it without checks.
            _source = source;
        }

        public IDbTransaction BeginTransaction()
        {
            return null;
        }

        public IDbTransaction BeginTransaction(IsolationLevel il) 
        {
            return null;
        }

        public void Close()
        {
            
        }

        public void ChangeDatabase(string databaseName)
        {
            
        }

        public IDbCommand CreateCommand()
        {
            // Each command gets the same source, so their readers all work over one shared
            // instance.
            return new XmlDataCommand(_source);
        }

        public void Open()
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
                // The file URL of the source is passed through as it is, without the empty-string
                // fallback the CSV connection uses.
                return _source.FileURL;
            }
        }

        public ConnectionState State
        {
            get
            {
                return ConnectionState.Open;
            }
        }

        public void Dispose()
        {
            
        }
    }
}
