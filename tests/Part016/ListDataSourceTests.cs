/*
 * Checks ListDataSource over an ArrayList of plain objects: its reader takes the columns Id and
 * Customer from Order's properties, returns one row per item, and GetValue follows dotted property
 * paths on the current row.
 */
using System.Collections;
using System.Data;
using System.Linq;
using GrapeCity.ActiveReports.Data;
using Xunit;

namespace Tests.Part016
{
	public class ListDataSourceTests
	{
		public class Customer
		{
			public string Name { get; set; }
		}

		public class Employee
		{
			public string Name { get; set; }
			public Employee Manager { get; set; }
		}

		public class Order
		{
			public int Id { get; set; }
			public Customer Customer { get; set; }
		}

		[Fact]
		public void ListIsReadRowByRowWithNestedPropertyPaths()
		{
			// The third item is not an Order, so the test expects its Id to read as null rather
			// than an error.
			var orders = new ArrayList { new Order { Id = 1, Customer = new Customer { Name = "Ann" } }, new Order { Id = 2 }, "not an order" };
			var source = new ListDataSource(orders);
			IDataReader reader = source.DataReader;
			var columns = reader.GetSchemaTable().Rows.Cast<DataRow>().Select(r => (string)r["ColumnName"]).ToArray();
			Assert.Equal(new[] { "Id", "Customer" }, columns);

			Assert.True(reader.Read());
			Assert.Equal(1, reader.GetValue(0));
			Assert.Equal("Ann", source.GetValue("Customer.Name", 0));
			Assert.True(reader.Read());
			Assert.Equal(2, reader.GetValue(0));
			// The second order has no Customer, so the path ends in null.
			Assert.Null(source.GetValue("Customer.Name", 0));
			Assert.True(reader.Read());
			Assert.Null(reader.GetValue(0));
			Assert.False(reader.Read());
			// The reader closes itself once Read has passed the last row.
			Assert.True(reader.IsClosed);
		}

		[Fact]
		public void NestedPathThroughANullPropertyGivesNullNotTheRowsOwnValue()
		{
			var source = new ListDataSource(new ArrayList { new Employee { Name = "Ann" } });
			Assert.True(source.DataReader.Read());
			// Manager is null, so the path must give null rather than fall back to the employee's
			// own Name.
			Assert.Null(source.GetValue("Manager.Name", 0));
		}
	}
}
