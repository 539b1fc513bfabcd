// Stand-in for EPPlus 8's workbook and worksheet collection (not served), over EPPlus 4.5.3.3.
extern alias EPPlus4;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using E = EPPlus4::OfficeOpenXml;

namespace OfficeOpenXml
{
    public sealed class ExcelWorkbook
    {
        internal ExcelWorkbook(E.ExcelWorkbook workbook)
        {
            Worksheets = new ExcelWorksheets(workbook.Worksheets);
        }

        public ExcelWorksheets Worksheets { get; }
    }

    public sealed class ExcelWorksheets : IEnumerable<ExcelWorksheet>
    {
        private readonly E.ExcelWorksheets _worksheets;

        internal ExcelWorksheets(E.ExcelWorksheets worksheets)
        {
            _worksheets = worksheets;
        }

        /// <summary>Adds a copy of a worksheet (of any package) under the given name.</summary>
        public ExcelWorksheet Add(string name, ExcelWorksheet copy) => new ExcelWorksheet(_worksheets.Add(name, copy.Inner));

        /// <summary>The worksheet of that name, or null where the workbook has none.</summary>
        public ExcelWorksheet this[string name] => _worksheets[name] == null ? null : new ExcelWorksheet(_worksheets[name]);

        public IEnumerator<ExcelWorksheet> GetEnumerator() => _worksheets.Select(w => new ExcelWorksheet(w)).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
