using System.Collections.Generic;
using VELROVEX.ActiveReports.SpreadBuilder.OpenXmlConversion;

namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// The XF records of a workbook. Records 0..14 are style XFs, 15 is the default cell XF and
	/// 16..20 are the XFs of the built-in number styles; equal records are stored once.
	/// </summary>
	internal class XfRecordTable
	{
		readonly Workbook _workbook;
		readonly List<XFRecord> _records = new List<XFRecord>();
		readonly Dictionary<XFRecord, int> _indexes = new Dictionary<XFRecord, int>();

		public XfRecordTable(Workbook workbook)
		{
			_workbook = workbook;
		}

		public int XFRecordCount => _records.Count;

		public void Init()
		{
			for (int i = 0; i < 16; i++)
			{
				var style = i < 15;
				Add(new XFRecord { xfIsStyle = style, xformatRecordId = (ushort)(style ? 0xFFF : 0) });
			}
			foreach (var format in SpreadsheetHelper.DEFAULT_BUILTINSTYLES_FORMATINDEXES)
				Add(new XFRecord { xfIsStyle = true, xformatRecordId = 0xFFF, FormatID = format });
		}

		void Add(XFRecord record)
		{
			_records.Add(record);
			if (!_indexes.ContainsKey(record))
				_indexes.Add(record, _records.Count - 1);
		}

		public XFRecord GetXFRecord(int index) => _records[index];

		public XFRecord GetModifiableXFRecord(ushort index) => _records[index];

		/// <summary>
		/// Returns the index of the record equal to the given one, adding it when there is none.
		/// </summary>
		public ushort acceptXform(XFRecord record)
		{
			if (!_indexes.TryGetValue(record, out var index))
			{
				Add(record);
				index = _records.Count - 1;
			}
			return (ushort)index;
		}

		public void PutXF(XFRecord record) => acceptXform(record);

		public ushort GetXFIndex(XFRecord record) => acceptXform(record);

		/// <summary>
		/// Records are already distinct, so each one is written under its own index.
		/// </summary>
		public void ProcessXFRecords(ushort[] uniqueXFIndexList, FileFormat fileFormat)
		{
			for (int i = 0; i < uniqueXFIndexList.Length; i++)
				uniqueXFIndexList[i] = (ushort)i;
		}
	}
}
