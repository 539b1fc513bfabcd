/*
 * Checks font table blocks written through a FontWriter, which records each table's offset, length
 * and tag and pads the stream, and checks that ElementFactory builds elements from key names.
 */
using System.Collections.Generic;
using System.IO;
using GrapeCity.Documents.Factories;
using GrapeCity.Documents.Text;
using Xunit;

namespace Tests.Part015
{
	public class TableRecordTests
	{
		[Fact]
		public void TableBlocksAreRecordedWherePaddedToFourBytesAndSortByTag()
		{
			var stream = new MemoryStream();
			var writer = new FontWriter(stream);
			var records = new List<TableRecord>();
			// The five bytes are padded with three zeros to 8, so the next table starts at offset
			// 8, while the recorded length keeps the unpadded 5; the two-byte table is likewise
			// padded to 4.
			new TableBlock(new byte[] { 1, 2, 3, 4, 5 }, TableTag.name).WriteTo(writer, records);
			new TableBlock(new byte[] { 6, 7 }, TableTag.cmap).WriteTo(writer, records);
			Assert.Equal(new[] { 0, 8 }, records.ConvertAll(r => r.Offset));
			Assert.Equal(new[] { 5, 2 }, records.ConvertAll(r => r.Length));
			Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 0, 0, 0, 6, 7, 0, 0 }, stream.ToArray());
			// Sorting uses the records' own ordering, which the test expects to follow the tag,
			// putting cmap before name.
			records.Sort();
			Assert.Equal(new[] { TableTag.cmap, TableTag.name }, records.ConvertAll(r => r.Tag).ToArray());
		}

		[Fact]
		public void TheElementFactoryMakesANewElementByKeyIgnoringCase()
		{
			var first = ElementFactory.Create(Keys.a.ToUpperInvariant());
			Assert.IsType<TextElement>(first);
			Assert.Equal(Keys.a, first.Name);
			// Each Create call returns a new instance, and an unknown key gives null rather than
			// an exception.
			Assert.NotSame(first, ElementFactory.Create(Keys.a));
			Assert.IsType<RowElement>(ElementFactory.Create(Keys.ad));
			Assert.Null(ElementFactory.Create("no such key"));
		}
	}
}
