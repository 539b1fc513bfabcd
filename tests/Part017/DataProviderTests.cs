/*
 * Tests the CSV, JSON, XML, DataSet and object providers through their factories, each opening a
 * reader with Execute and collecting rows with Rows. The JSON tests that fetch over HTTP use
 * ServeOrdersOnce as a one-request local server. The failure tests check the exception type and,
 * where one exists, its error code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using GrapeCity.BI.Data.DataProviders;
using GrapeCity.BI.Data.DataProviders.Csv;
using GrapeCity.BI.Data.DataProviders.DataSet;
using GrapeCity.BI.Data.DataProviders.Json;
using GrapeCity.BI.Data.DataProviders.ObjectDataSource;
using GrapeCity.BI.Data.DataProviders.Xml;
using Xunit;

namespace Tests.Part017
{
	/// <summary>
	/// Each provider read as the report engine reads it: a connection from the provider's factory,
	/// its connection string, a command with the data set's query, then fields by name.
	/// </summary>
	public class DataProviderTests
	{
		/// <summary>
		/// The optional prepare callback runs after the connection string is set and before Open;
		/// that is where the object provider gets its locator.
		/// </summary>
		private static DbDataReader Execute(DbProviderFactory factory, string connectionString, string query, Action<DbConnection> prepare = null)
		{
			var connection = factory.CreateConnection();
			connection.ConnectionString = connectionString;
			prepare?.Invoke(connection);
			connection.Open();
			var command = connection.CreateCommand();
			command.CommandText = query;
			return command.ExecuteReader();
		}

		/// <summary>
		/// Disposes the reader once every row is read. Each field is looked up by name on every
		/// row, so a name the reader lacks fails in GetOrdinal.
		/// </summary>
		private static List<object[]> Rows(DbDataReader reader, params string[] fields)
		{
			var rows = new List<object[]>();
			using (reader)
				while (reader.Read())
					rows.Add(Array.ConvertAll(fields, f => reader.GetValue(reader.GetOrdinal(f))));
			return rows;
		}

		private static string TempFile(string text)
		{
			var path = Path.GetTempFileName();
			File.WriteAllText(path, text);
			return path;
		}

		[Fact]
		public void CsvRowsHaveTheHeaderNamesAndTheDefinedTypes()
		{
			// The third line quotes a field holding a comma and doubles the quote inside Ockham"s.
			// Its empty Age is expected back as DBNull, not 0.
			var path = TempFile("Name,Age,City\r\nAda,36,London\r\n\"Lovelace, A.\",,\"Ockham\"\"s\"\r\n");
			// The Columns key names the fields and types Age as Int32, which GetFieldType
			// confirms; the query text is empty.
			var reader = Execute(CsvDataProviderFactory.Instance, "Path=" + path + ";Columns=Name,Age(Int32),City", "");

			Assert.Equal(new[] { "Name", "Age", "City" }, new[] { reader.GetName(0), reader.GetName(1), reader.GetName(2) });
			Assert.Equal(typeof(int), reader.GetFieldType(1));
			var rows = Rows(reader, "Name", "Age", "City");
			Assert.Equal(new object[] { "Ada", 36, "London" }, rows[0]);
			Assert.Equal(new object[] { "Lovelace, A.", DBNull.Value, "Ockham\"s" }, rows[1]);
		}

		[Fact]
		public void CsvFileThatDoesNotExistCannotBeOpened()
		{
			var error = Assert.Throws<DataException>(() => Execute(CsvDataProviderFactory.Instance, "Path=" + Path.Combine(Path.GetTempPath(), "missing-017.csv"), ""));
			Assert.IsType<FileNotFoundException>(error.InnerException);
		}

		private const string Orders = "{\"orders\":[{\"id\":1,\"customer\":{\"name\":\"Ann\"},\"total\":9.5},{\"id\":2,\"customer\":{\"name\":\"Bob\"},\"total\":3}]}";

		[Fact]
		public void JsonRowsFromInlineDataAndFromUrl()
		{
			var inline = Execute(JsonDataProviderFactory.Instance, "jsondata=" + Orders, "$.orders[*]");
			// Nested values are named by dotted path, as customer.name; total is typed double, so
			// Bob's 3 comes back as 3.0.
			Assert.Equal(new[] { typeof(int), typeof(string), typeof(double) }, new[] { inline.GetFieldType(0), inline.GetFieldType(1), inline.GetFieldType(2) });
			var expected = new List<object[]> { new object[] { 1, "Ann", 9.5 }, new object[] { 2, "Bob", 3.0 } };
			Assert.Equal(expected, Rows(inline, "id", "customer.name", "total"));

			var request = ServeOrdersOnce(port =>
				Assert.Equal(expected, Rows(Execute(JsonDataProviderFactory.Instance, "jsondoc=http://127.0.0.1:" + port + "/orders.json", "$.orders[*]"), "id", "customer.name", "total")));
			Assert.StartsWith("GET /orders.json ", request);
		}

		[Fact]
		public void JsonPostSendsItsBodyWithTheContentTypeHeaderItNames()
		{
			var request = ServeOrdersOnce(port =>
				Assert.Equal(new List<object[]> { new object[] { "Ann" }, new object[] { "Bob" } }, Rows(Execute(JsonDataProviderFactory.Instance,
					"jsondoc=http://127.0.0.1:" + port + "/orders;method=POST;headers={\"Content-Type\":\"text/plain\"};body=week=1", "$.orders[*]"), "customer.name")));
			// The body arrives as given, and the expected content type carries a UTF-8 charset
			// after the type the headers JSON names.
			Assert.Equal("POST /orders text/plain; charset=utf-8 week=1", request);
		}

		// Answers one request on a free loopback port with Orders while fetch runs; gives the request's
		// method, path, content type and body.
		private static string ServeOrdersOnce(Action<int> fetch)
		{
			// Port 0 lets the system pick a free loopback port, which is read and released so
			// HttpListener can bind the same number.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			var port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			using (var server = new HttpListener())
			{
				server.Prefixes.Add("http://127.0.0.1:" + port + "/");
				server.Start();
				// The single request is answered on a pool thread because fetch blocks the calling
				// thread until the provider has its response. Result then waits for the task and
				// gives back the recorded request, which joins method, path, content type and body
				// with spaces.
				var served = Task.Run(() =>
				{
					var context = server.GetContext();
					var request = context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + context.Request.ContentType + " " + new StreamReader(context.Request.InputStream).ReadToEnd();
					var body = Encoding.UTF8.GetBytes(Orders);
					context.Response.ContentType = "application/json";
					context.Response.OutputStream.Write(body, 0, body.Length);
					context.Response.Close();
					return request;
				});
				fetch(port);
				return served.Result;
			}
		}

		[Fact]
		public void JsonConnectionStringWithUnknownKeywordIsRefused()
		{
			// The unknown keyword is refused as soon as the string is assigned. The XML provider,
			// by contrast, takes such a string and refuses it only when a command is made.
			var error = Assert.Throws<JsonDataProviderException>(() => JsonDataProviderFactory.Instance.CreateConnection().ConnectionString = "jsonfile=orders.json");
			Assert.Equal(JsonDataProviderException.ErrorCodes.UnknownConnectionStringKeyword, error.ErrorCode);
		}

		[Fact]
		public void JsonConnectionStringReadsBackWhatItWrites()
		{
			// Connection adapters rewrite the document path and hand the string back through ToString.
			var written = JsonConnectionString.FromString("jsondoc=orders.json;method=POST;headers={\"a\":\"1;2\"}").ToString();
			var read = JsonConnectionString.FromString(written);
			// The header value holds a semicolon, so the written string must keep it from ending
			// the headers entry for the round trip to give back all three values.
			Assert.Equal(new[] { "orders.json", "POST", "{\"a\":\"1;2\"}" }, new[] { read.Uri, read.Method, read.Headers });
		}

		private const string OrdersXml = "<Orders><Order id=\"1\"><Customer>Ann</Customer><Line>a</Line><Line>b</Line></Order><Order id=\"2\"><Customer>Bob</Customer></Order></Orders>";

		[Fact]
		public void XmlRowsFromFileWithAttributesElementsAndRepeatedElements()
		{
			var reader = Execute(XmlDataProviderFactory.Instance, "xmldoc=" + TempFile(OrdersXml), "//Order");
			// Here the attribute field comes first, and the repeated Line element is typed
			// string[]: two values for order 1 and an empty array for order 2, which has none.
			Assert.Equal(new[] { "@id", "Customer", "Line" }, new[] { reader.GetName(0), reader.GetName(1), reader.GetName(2) });
			Assert.Equal(typeof(string[]), reader.GetFieldType(2));
			var rows = Rows(reader, "@id", "Customer", "Line");
			Assert.Equal(new object[] { "1", "Ann", new[] { "a", "b" } }, rows[0]);
			Assert.Equal(new object[] { "2", "Bob", new string[0] }, rows[1]);
		}

		[Fact]
		public void XmlCommandTakesParametersThatItCreated()
		{
			var connection = XmlDataProviderFactory.Instance.CreateConnection();
			connection.ConnectionString = "xmldata=" + OrdersXml;
			var command = connection.CreateCommand();
			// $id in the XPath is bound to the parameter named id without the dollar sign, so only
			// order 2 matches.
			command.CommandText = "//Order[@id=$id]";
			var parameter = command.CreateParameter();
			parameter.ParameterName = "id";
			parameter.Value = "2";
			command.Parameters.Add(parameter);
			Assert.Equal(new List<object[]> { new object[] { "Bob" } }, Rows(command.ExecuteReader(), "Customer"));
		}

		[Fact]
		public void XmlConnectionStringWithUnknownKeyIsRefused()
		{
			var connection = XmlDataProviderFactory.Instance.CreateConnection();
			connection.ConnectionString = "xmlfile=orders.xml";
			var error = Assert.Throws<XmlDataProviderException>(() => connection.CreateCommand());
			Assert.Equal(XmlDataProviderException.ErrorCodes.InvalidKeyInConnectionString, error.ErrorCode);
		}

		[Fact]
		public void InlineXmlDataEndsAtItsCloseTagSoTheTransformationAfterItApplies()
		{
			const string transformation = "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\"><xsl:template match=\"/\"><Rows>"
				+ "<xsl:for-each select=\"//Customer\"><Row><Name><xsl:value-of select=\".\"/></Name></Row></xsl:for-each></Rows></xsl:template></xsl:stylesheet>";
			// The stylesheet turns each Customer into Row/Name, so //Row gives Ann and Bob only if
			// the text after the inline XML is read as its own transformationdata key.
			var reader = Execute(XmlDataProviderFactory.Instance, "xmldata=" + OrdersXml + ";transformationdata=" + transformation, "//Row");
			Assert.Equal(new List<object[]> { new object[] { "Ann" }, new object[] { "Bob" } }, Rows(reader, "Name"));
		}

		/// <summary>
		/// Writes a data set and its schema to a temporary file whose path is the whole connection
		/// string. The Orders table is filled out of id order, and an empty Notes table is added.
		/// </summary>
		private static string DataSetFile()
		{
			var dataSet = new System.Data.DataSet("Shop");
			var orders = dataSet.Tables.Add("Orders");
			orders.Columns.Add("Id", typeof(int));
			orders.Columns.Add("Customer", typeof(string));
			orders.Rows.Add(2, "Bob");
			orders.Rows.Add(1, "Ann");
			dataSet.Tables.Add("Notes").Columns.Add("Text");
			var path = Path.GetTempFileName();
			dataSet.WriteXml(path, XmlWriteMode.WriteSchema);
			return path;
		}

		[Fact]
		public void DataSetRowsFromXmlFileOfTheTableTheCommandNames()
		{
			var reader = Execute(DataSetDataProviderFactory.Instance, DataSetFile(), "Orders");
			int id = reader.GetOrdinal("Id");
			Assert.Equal(typeof(int), reader.GetFieldType(id));
			Assert.Equal("Customer", reader.GetName(reader.GetOrdinal("Customer")));
			// Rows come back in insertion order, 2 then 1, not sorted by Id; the schema written
			// with the data keeps Id typed int.
			Assert.Equal(new List<object[]> { new object[] { 2, "Bob" }, new object[] { 1, "Ann" } }, Rows(reader, "Id", "Customer"));
		}

		[Fact]
		public void DataSetFieldThatDoesNotExistIsAnInvalidFieldName()
		{
			using (var reader = Execute(DataSetDataProviderFactory.Instance, DataSetFile(), "Orders"))
				Assert.Throws<InvalidFieldNameException>(() => reader.GetOrdinal("Total"));
		}

		public class Person
		{
			public string Name { get; set; }
			public int Age { get; set; }
		}

		public class Club
		{
			public List<Person> Members { get; } = new List<Person> { new Person { Name = "Ann", Age = 30 }, new Person { Name = "Bob", Age = 41 } };
		}

		[Fact]
		public void ObjectRowsFromTheLocatedObjectsMember()
		{
			// The locator set before Open hands over a Club, and the command text names its
			// Members list, whose Person properties become the fields.
			var reader = Execute(ObjectDataProviderFactory.Instance, "", "Members",
				c => ((IDataSourceLocatorEnabled)c).LocateDataSource = args => args.SetData(new Club()));
			Assert.Equal(typeof(int), reader.GetFieldType(reader.GetOrdinal("Age")));
			Assert.Equal(new List<object[]> { new object[] { "Ann", 30 }, new object[] { "Bob", 41 } }, Rows(reader, "Name", "Age"));
		}

		[Fact]
		public void ObjectProviderWithoutDataOrLocatorFails()
		{
			// With an empty connection string and no locator the provider has no object to read;
			// the test expects the exception somewhere inside Execute.
			Assert.Throws<ObjectProviderException>(() => Execute(ObjectDataProviderFactory.Instance, "", "Members"));
		}
	}
}
