using System;
using System.Collections.Generic;
using System.Data;
using GrapeCity.ActiveReports.Core.DataProviders.Implementation;

namespace GrapeCity.BI.Data.DataProviders.Xml
{
	/// <summary>
	/// Reads the tables of an XML connection through its own command and reader. The root element
	/// is the table "/*"; each nested data set under a table is a table too, named by the XPath
	/// that selects its rows ("/*/Orders"), and tied to its parent by a foreign key.
	/// </summary>
	internal static class SchemaReader
	{
		internal sealed class Column
		{
			public string Name;
			public Type DataType;
		}

		internal sealed class Table
		{
			public string Name;
			public List<Column> Columns = new List<Column>();
		}

		internal sealed class ForeignKey
		{
			public string ColumnName;
			public Table Source;
			public Table Destination;
		}

		internal sealed class DatabaseSchema
		{
			public List<Table> Tables = new List<Table>();
			public List<ForeignKey> ForeignKeys = new List<ForeignKey>();
		}

		public static DatabaseSchema ReadSchema(XmlDbConnection connection)
		{
			var schema = new DatabaseSchema();
			using (var command = connection.CreateCommand())
			{
				command.CommandText = "/*";
				using (var reader = command.ExecuteReader())
				{
					if (reader.Read())
						AddTable(schema, command.CommandText, reader);
				}
			}
			return schema;
		}

		private static Table AddTable(DatabaseSchema schema, string name, IDataReader reader)
		{
			var table = new Table { Name = name };
			schema.Tables.Add(table);
			for (int i = 0; i < reader.FieldCount; i++)
			{
				var column = new Column { Name = reader.GetName(i), DataType = reader.GetFieldType(i) };
				table.Columns.Add(column);
				if (column.DataType != typeof(IDataReader))
					continue;
				using (var child = (IDataReader)reader.GetValue(i))
				{
					if (child.Read())
						schema.ForeignKeys.Add(new ForeignKey { ColumnName = column.Name, Source = table, Destination = AddTable(schema, name + "/" + column.Name, child) });
				}
			}
			return table;
		}
	}
}
