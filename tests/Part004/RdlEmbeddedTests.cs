/*
 * Covers three RDL helpers: reading the definition version from the root element's namespace,
 * keeping only map fields with both a name and a value, and loading embedded resources by name.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using GrapeCity.ActiveReports.Core.Rdl.Embedded;
using GrapeCity.ActiveReports.PageReportModel;
using Xunit;

namespace Tests.Part004
{
	public class RdlEmbeddedTests
	{
		/// <summary>
		/// MoveToContent places the reader on the root element before its namespace is read.
		/// </summary>
		private static int VersionOf(string xml)
		{
			using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
			{
				reader.MoveToContent();
				return reader.RdlVersion();
			}
		}

		[Fact]
		public void RdlVersionFollowsTheRootNamespace()
		{
			Assert.Equal(2003, VersionOf("<Report xmlns='http://schemas.microsoft.com/sqlserver/reporting/2003/10/reportdefinition'/>"));
			Assert.Equal(2008, VersionOf("<Report xmlns='http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition'/>"));
			Assert.Equal(2010, VersionOf("<Report xmlns='http://schemas.microsoft.com/sqlserver/reporting/2010/01/reportdefinition'/>"));
			// An unrecognised namespace falls back to 2005.
			Assert.Equal(2005, VersionOf("<Report xmlns='urn:something-else'/>"));
		}

		[Fact]
		public void MapFieldsWithoutNameOrValueAreDropped()
		{
			MapField[] fields =
			{
				new MapField { Name = "Country", Value = "France" },
				new MapField { Name = "", Value = "x" },
				new MapField { Name = "Population", Value = null },
			};
			// The field with an empty name and the one with a null value are both dropped.
			Assert.Equal(new[] { "Country" }, fields.GetFieldsWithValue().Select(f => f.Name));
		}

		[Fact]
		public void MissingEmbeddedResourceNamesTheComposedName()
		{
			// The error message carries the composed resource name, which is a namespace prefix
			// plus the given file name.
			var error = Assert.Throws<ArgumentOutOfRangeException>(() => EmbeddedResourceLoader.GetStream("Missing.xsd"));
			Assert.Contains("GrapeCity.ActiveReports.Rdl.Missing.xsd", error.Message);
		}
	}
}
