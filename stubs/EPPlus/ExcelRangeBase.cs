// Stand-in for EPPlus 8's cell range, address and number format (not served), over EPPlus 4.5.3.3.
extern alias EPPlus4;
using E = EPPlus4::OfficeOpenXml;

namespace OfficeOpenXml
{
    public class ExcelRangeBase
    {
        private readonly E.ExcelRangeBase _range;

        internal ExcelRangeBase(E.ExcelRangeBase range)
        {
            _range = range;
        }

        public string Text => _range.Text;

        public object Value
        {
            get => _range.Value;
            set => _range.Value = value;
        }

        /// <summary>
        /// Read-only in this stub; EPPlus also lets a formula be set through this property.
        /// </summary>
        public string Formula => _range.Formula;

        public ExcelCellAddress Start => new ExcelCellAddress(_range.Start.Row, _range.Start.Column);

        public ExcelRangeBase Offset(int rowOffset, int columnOffset) => new ExcelRangeBase(_range.Offset(rowOffset, columnOffset));

        /// <summary>
        /// This stub's style carries only the number format, where EPPlus's style also has font,
        /// fill, border and alignment.
        /// </summary>
        public ExcelStyle Style => new ExcelStyle(_range.Style);
    }

    public sealed class ExcelCellAddress
    {
        internal ExcelCellAddress(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; }

        public int Column { get; }
    }

    public sealed class ExcelAddressBase
    {
        internal ExcelAddressBase(E.ExcelAddressBase address)
        {
            Start = new ExcelCellAddress(address.Start.Row, address.Start.Column);
            End = new ExcelCellAddress(address.End.Row, address.End.Column);
        }

        public ExcelCellAddress Start { get; }

        public ExcelCellAddress End { get; }
    }

    public sealed class ExcelStyle
    {
        internal ExcelStyle(E.Style.ExcelStyle style)
        {
            Numberformat = new ExcelNumberFormat(style.Numberformat);
        }

        public ExcelNumberFormat Numberformat { get; }
    }

    public sealed class ExcelNumberFormat
    {
        private readonly E.Style.ExcelNumberFormat _format;

        internal ExcelNumberFormat(E.Style.ExcelNumberFormat format)
        {
            _format = format;
        }

        public string Format
        {
            get => _format.Format;
            set => _format.Format = value;
        }
    }
}
