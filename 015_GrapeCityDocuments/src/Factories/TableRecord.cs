/*
 * Describes one written table by tag, checksum, offset and length, and records sort by tag value.
 */
using System;

namespace GrapeCity.Documents.Factories
{
	internal class TableRecord : IComparable<TableRecord>
	{
		internal GrapeCity.Documents.Text.TableTag Tag;

		internal uint Checksum;

		internal int Offset;

		internal int Length;

		internal int Index;

		public int CompareTo(TableRecord other)
		{
			return (int)this.Tag - (int)other.Tag;
		}
	}
}
