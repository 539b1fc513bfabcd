/*
 * Writes an orders file to a temporary path and reads it through a connection made from an XML
 * data source whose pattern selects each Order. It checks field names, typed values, the source's
 * own Field lookup for the current record, and what happens for an element one record lacks.
 */
using System;
using System.IO;
using System.Xml;
using GrapeCity.ActiveReports.Data;
using GrapeCity.ActiveReports.Internal;
using Xunit;

namespace Tests.Part016
{
	public class XmlDataSourceTests
	{
		private const string Orders =
			"<Orders><Order id='1'><Customer>Ann</Customer><Total DataType='System.Decimal'>2.50</Total><Items><Item>a</Item><Item>b</Item></Items></Order>" +
			"<Order id='2'><Customer>Bob</Customer><Total>4</Total></Order></Orders>";

		[Fact]
		public void RecordsOfTheFileAreReadThroughItsConnection()
		{
			var file = Path.Combine(Path.GetTempPath(), "p016-" + Guid.NewGuid().ToString("N") + ".xml");
			File.WriteAllText(file, Orders);
			try
			{
				var source = new XMLDataSource { FileURL = file, RecordsetPattern = "//Order" };
				using (var reader = new XmlDataConnection(source).CreateCommand().ExecuteReader())
				{
					// Child element paths come in document order, nested Items/Item included, and
					// the id attribute comes last as @id.
					Assert.Equal(new[] { "Customer", "Total", "Items", "Items/Item", "@id" }, new[] { reader.GetName(0), reader.GetName(1), reader.GetName(2), reader.GetName(3), reader.GetName(4) });
					Assert.True(reader.Read());
					Assert.Equal("Ann", reader["Customer"]);
					Assert.Equal(2.5m, reader.GetDecimal(1));
					Assert.Equal("1", reader["@id"]);
					Assert.Equal(2.5m, source.Field("Total", false, false));
					Assert.Equal(2, ((XmlNodeList)source.Field("Items/Item", true)).Count);
					Assert.True(reader.Read());
					Assert.Equal("Bob", reader.GetString(0));
					Assert.Null(reader["Items/Item"]);
					// Bob's order has no Items, so the reader gives null for the path while Field
					// with the list flag set throws.
					Assert.Throws<ArgumentException>(() => source.Field("Items/Item", true));
					Assert.False(reader.Read());
				}
				Assert.Equal(0, source.CurrentPosition);
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
