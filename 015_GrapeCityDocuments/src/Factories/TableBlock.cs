/*
 * Holds one table's bytes under its tag and writes them out: WriteTo appends the bytes at the
 * writer's current position, adds a record of the tag, offset and unpadded length to the caller's
 * list, then pads so the next table starts four-byte aligned.
 */
namespace GrapeCity.Documents.Factories
{
	internal class TableBlock : TableEntryBase
	{
		private readonly GrapeCity.Documents.Text.TableTag tag;

		private readonly byte[] bytes;

		internal TableBlock(byte[] data, GrapeCity.Documents.Text.TableTag tableTag)
		{
			// The caller's array is kept as given, not copied.
			bytes = data;
			tag = tableTag;
		}

		internal unsafe TableBlock(byte* data, int length, GrapeCity.Documents.Text.TableTag tableTag)
		{
			bytes = UnsafeBytes.Copy(data, length);
			tag = tableTag;
		}

		internal byte[] Bytes
		{
			get
			{
				return bytes;
			}
		}

		internal void WriteTo(GrapeCity.Documents.Text.FontWriter writer, System.Collections.Generic.List<TableRecord> records)
		{
			TableRecord record = new TableRecord
			{
				Tag = tag,
				Offset = writer.Position
			};
			writer.Write(Bytes);
			// Length is taken before PadToFourBytes() runs, so it counts only what Write wrote.
			record.Length = writer.Position - record.Offset;
			records.Add(record);
			writer.PadToFourBytes();
		}
	}
}
