/*
 * Turns the connection string into XML commands and answers schema queries. CreateDbCommand parses
 * the string on every call and picks one source: a document URI, when present, wins over inline
 * data. The transform comes from a URI or, for inline data, from inline XSLT text. The three
 * schema methods share one schema that is read from this connection on first use and then reused.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;

using GrapeCity.BI.Data.DataProviders.DataProviders;
using GrapeCity.BI.Data.DataProviders.TextProvidersBase;
using GrapeCity.BI.Data.DataProviders.Xml;

namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
    internal sealed class XmlDbConnection : TextDbConnection
    {
        /// <summary>
        /// Filled by the first schema request and reused by every later one.
        /// </summary>
        private SchemaReader.DatabaseSchema schema;

        public XmlDbConnection()
        {
        }

        protected override DbCommand CreateDbCommand()
        {
            XmlConnectionString connectionParams = XmlConnectionString.FromString(ConnectionString);
            // Relative paths are allowed; an empty value means no transform URI.
            var xsltUri = !string.IsNullOrEmpty(connectionParams.XsltUri) ? new Uri(connectionParams.XsltUri, UriKind.RelativeOrAbsolute) : null;

            XmlCommand command;

            if (string.IsNullOrEmpty(connectionParams.Uri))
            {
                // Inline XSLT text is used only with inline XML, because with a document URI only
                // the XSLT URI counts. For example, "xmldoc=a.xml;transformationdata=<x/>" runs
                // with no transform.
                if (string.IsNullOrEmpty(connectionParams.XsltData))
                {
                    command = new XmlCommand(connectionParams.Data, xsltUri);
                    command.Connection = this;
                }
                else
                {
                    command = new XmlCommand(connectionParams.Data, connectionParams.XsltData);
                }
            }
            else
            {
                command = new XmlCommand(new Uri(connectionParams.Uri, UriKind.RelativeOrAbsolute), xsltUri);
            }

            command.Connection = this;

            return command;
        }

        protected override string[] GetSchemaTables()
        {
            return (schema ?? (schema = SchemaReader.ReadSchema(this))).Tables.Select(i => i.Name).ToArray();
        }

        protected override ColumnInfo[] GetSchemaTableColumns(string tableName)
        {
            if (tableName == null)
            {
                throw new ArgumentNullException("tableName");
            }

            // Table names match case-sensitively, and an unknown name throws
            // ArgumentOutOfRangeException.
            var table = (schema ?? (schema = SchemaReader.ReadSchema(this))).Tables.FirstOrDefault(i => i.Name == tableName);
            if (table == null)
            {
                throw new ArgumentOutOfRangeException("tableName", "Invalid table name.");
            }

            return table.Columns.Select(i => new ColumnInfo(i.Name, i.DataType)).ToArray();
        }

        protected override ForeignKeyInfo[] GetSchemaForeignKeys()
        {
            return (schema ?? (schema = SchemaReader.ReadSchema(this))).ForeignKeys.Select(i => new ForeignKeyInfo
            {
                ColumnName = i.ColumnName,
                SourceName = i.Source.Name,
                DestinationName = i.Destination.Name
            }).ToArray();
        }
    }
}
