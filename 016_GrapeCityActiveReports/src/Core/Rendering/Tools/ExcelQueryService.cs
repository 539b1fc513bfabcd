using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using GrapeCity.ActiveReports.Core.Rendering.Data;
using GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.ActiveReports.Core.Rendering.Tools
{
    /// <summary>
    /// Runs the query of a data source through the data provider it names (an Excel workbook's provider,
    /// among others): the provider's factory makes the connection, its adapter sets the connection string
    /// (file names resolve through the resource locator), and the command text is the query's.
    /// </summary>
    internal sealed class ExcelQueryService
    {
        private readonly IDataProvidersFactory _factory;
        private readonly IExpressionEvaluatorService _evaluator;
        private readonly ResourceLocator _resourceLocator;

        public ExcelQueryService(IDataProvidersFactory factory, IExpressionEvaluatorService evaluator, ResourceLocator resourceLocator)
        {
            _factory = factory;
            _evaluator = evaluator;
            _resourceLocator = resourceLocator;
        }

        /// <summary>The fields of the query's result, read from a run of it.</summary>
        public QuerySchema GetQuerySchema(ConnectionProperties connection, Query query, object parameters)
        {
            using (var reader = GetReader(connection, query, parameters))
            {
                var fields = new List<SchemaField>();
                for (int i = 0; i < reader.FieldCount; i++)
                    fields.Add(new SchemaField(reader.GetName(i), reader.GetFieldType(i)));
                return new QuerySchema(fields);
            }
        }

        /// <summary>Runs the query; the connection closes with the reader.</summary>
        public IDataReader GetReader(ConnectionProperties connection, Query query, object parameters)
        {
            DbConnection dbConnection = _factory.GetFactory(connection.DataProvider).CreateConnection();
            var connectionString = (string)_evaluator.Evaluate(connection.ConnectString);
            var adapter = _factory.GetAdapter(connection.DataProvider);
            if (adapter != null && adapter.IsSetConnectionStringSupported)
                adapter.SetConnectionString(dbConnection, connectionString, new DbConnectionAdapterContext(_resourceLocator));
            else
                dbConnection.ConnectionString = connectionString;
            dbConnection.Open();
            var command = dbConnection.CreateCommand();
            command.CommandText = (string)_evaluator.Evaluate(query.CommandText);
            return command.ExecuteReader(CommandBehavior.CloseConnection);
        }
    }
}
