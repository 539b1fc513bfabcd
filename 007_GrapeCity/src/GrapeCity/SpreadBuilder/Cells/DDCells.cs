using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using GrapeCity.SpreadBuilder.Style;

namespace GrapeCity.SpreadBuilder.Cells
{
    /// <summary>
    /// Represents logically contiguous rectangular range of cells.
    /// </summary>
    public class DDCells : IEnumerable<DDCell>
    {
        /// <summary>
        /// Cells are held in row-major order: every column of the first row, then the next row, and
        /// so on. Enumeration and every property setter visit cells in that order.
        /// </summary>
        private readonly List<DDCell> _cells = new List<DDCell>();
        internal DDCells(DDSheet sheet, DDCell start, DDCell end)
        {
            // The corners may be given in any order. Min and max normalize them, so the range
            // always covers the rectangle between the two corners. For example, start (5, 3) and
            // end (2, 1) give rows 2..5 and columns 1..3.
            var startRow = Math.Min(start.Row, end.Row);
            var endRow = Math.Max(start.Row, end.Row);
            var startColumn = Math.Min(start.Column, end.Column);
            var endColumn = Math.Max(start.Column, end.Column);
            // Both bounds are inclusive, so a range always holds at least one cell. Equal corners
            // give exactly one cell, and rows 2..5 by columns 1..3 give 4 × 3 = 12 cells.
            for (var row = startRow; row <= endRow; row++)
            {
                for (var column = startColumn; column <= endColumn; column++)
                {
                    // Cells are fetched once, when the range is built. Later property updates act
                    // on these same cell objects rather than looking them up again.
                    _cells.Add(sheet.Cell(row, column));
                }
            }
        }

        /// <summary>
        /// Gets the number of cells.
        /// </summary>
        /// <returns>The number of cells.</returns>
        public int Count
        {
            get { return _cells.Count; }
        }

        IEnumerator<DDCell> IEnumerable<DDCell>.GetEnumerator()
        {
            return _cells.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _cells.GetEnumerator();
        }

        /// <summary>
        /// Horizontal alignment property of all the cells in this range.
        /// </summary>
        /// <param name="value">A <see cref="GrapeCity.SpreadBuilder.Style.HorzAlignments"/> value.</param>
        public HorzAlignments Alignment { set { UpdateProperty(nameof(Alignment), value); } }

        /// <summary>
        /// Vertical alignment property of all the cells in this range.
        /// </summary>
        /// <param name="value">A <see cref="GrapeCity.SpreadBuilder.Style.VertAlignments"/> value.</param>
        public VertAlignments VertAlignment { set { UpdateProperty(nameof(VertAlignment), value); } }

        /// <summary>
        /// Angle of cell text in this range (-90..90 or 255).
        /// </summary>
        /// <param name="value"></param>
        public short TextAngle { set { UpdateProperty(nameof(TextAngle), value); } }

        /// <summary>
        /// Line style of bottom border in this range.
        /// </summary>
        /// <param name="value">Bottom <see cref="BorderLineStyle"/> value.</param>
        public BorderLineStyle BorderBottomStyle { set { UpdateProperty(nameof(BorderBottomStyle), value); } }

        /// <summary>
        /// Line style of diagonal border in this range.
        /// </summary>
        /// <param name="value">Diagonal <see cref="BorderLineStyle"/> value.</param>
        public BorderLineStyle BorderDiagonalStyle { set { UpdateProperty(nameof(BorderDiagonalStyle), value); } }

        /// <summary>
        /// Style of disgonal borders in this range.
        /// </summary>
        /// <param name="value">Border <see cref="BorderDiagonalStyles"/> value.</param>
        public BorderDiagonalStyles BorderDiagonalEnum { set { UpdateProperty(nameof(BorderDiagonalEnum), value); } }

        /// <summary>
        /// Line style of left border in this range.
        /// </summary>
        /// <param name="value">Left <see cref="BorderLineStyle"/> value.</param>
        public BorderLineStyle BorderLeftStyle { set { UpdateProperty(nameof(BorderLeftStyle), value); } }

        /// <summary>
        /// Line style of right border in this range.
        /// </summary>
        /// <param name="value">Right <see cref="BorderLineStyle"/> value.</param>
        public BorderLineStyle BorderRightStyle { set { UpdateProperty(nameof(BorderRightStyle), value); } }

        /// <summary>
        /// Line style of top border in this range.
        /// </summary>
        /// <param name="value">Top <see cref="BorderLineStyle"/> value.</param>
        public BorderLineStyle BorderTopStyle { set { UpdateProperty(nameof(BorderTopStyle), value); } }

        /// <summary>
        /// Border color of bottom border in this range.
        /// </summary>
        /// <param name="value">Bottom border color value.</param>
        public Color BorderBottomColor { set { UpdateProperty(nameof(BorderBottomColor), value); } }

        /// <summary>
        /// Border color of diagonal border in this range.
        /// </summary>
        /// <param name="value">Diagonal border color value.</param>
        public Color BorderDiagonalColor { set { UpdateProperty(nameof(BorderDiagonalColor), value); } }

        /// <summary>
        /// Border color of left border in this range.
        /// </summary>
        /// <param name="value">Left border color value.</param>
        public Color BorderLeftColor { set { UpdateProperty(nameof(BorderLeftColor), value); } }

        /// <summary>
        /// Border color of right border in this range.
        /// </summary>
        /// <param name="value">Right border color value.</param>
        public Color BorderRightColor { set { UpdateProperty(nameof(BorderRightColor), value); } }

        /// <summary>
        /// Border color of top border in this range.
        /// </summary>
        /// <param name="value">Top border color value.</param>
        public Color BorderTopColor { set { UpdateProperty(nameof(BorderTopColor), value); } }

        /// <summary>
        /// Fill color of all cells in this range.
        /// </summary>
        /// <param name="value">Fill color value.</param>
        public Color FillColor { set { UpdateProperty(nameof(FillColor), value); } }

        /// <summary>
        /// Fore color of all cells in this range.
        /// </summary>
        /// <param name="value">Fore color value.</param>
        public Color ForeColor { set { UpdateProperty(nameof(ForeColor), value); } }

        /// <summary>
        /// Name of font in this range of cells.
        /// </summary>
        /// <param name="value">Font name.</param>
        public string FontName { set { UpdateProperty(nameof(FontName), value); } }

        /// <summary>
        /// Bold property of the font in this range of cells.
        /// </summary>
        /// <param name="value">True if bold, false otherwise.</param>
        public bool FontBold { set { UpdateProperty(nameof(FontBold), value); } }

        /// <summary>
        /// Italic property of the font in this range of cells.
        /// </summary>
        /// <param name="value">True if italic, false otherwise.</param>
        public bool FontItalic { set { UpdateProperty(nameof(FontItalic), value); } }

        /// <summary>
        /// Strikeout property of the font in this range of cells.
        /// </summary>
        /// <param name="value">Trueif text should be rendered struck through, false otherwise.</param>
        public bool FontStrikeOut { set { UpdateProperty(nameof(FontStrikeOut), value); } }

        /// <summary>
        /// Size of the font in this range of cells.
        /// </summary>
        /// <param name="value">The size in document units (points for PDF).</param>
        public double FontSize { set { UpdateProperty(nameof(FontSize), value); } }

        /// <summary>
        /// Underline style for the font in this range of cells.
        /// </summary>
        public FontUnderlineStyles FontUnderlineStyle { set { UpdateProperty(nameof(FontUnderlineStyle), value); } }

        /// <summary>
        /// Number format for the cells in this range.
        /// </summary>
        /// <param name="value">Format string as described by https://msdn.microsoft.com/en-us/library/dwhawy9k(v=vs.110).aspx.</param>
        public string NumberFormat { set { UpdateProperty(nameof(NumberFormat), value); } }

        /// <summary>
        /// Wrap property for the cells in this range.
        /// </summary>
        /// <param name="value">True if cell should show only part of the text that fits the width of its columns and text is broken into several lines. False otherwise. In either case the complete text will be returned when obtaining the Value property of the cell.</param>
        public bool WrapText
        {
            set { UpdateProperty(nameof(WrapText), value); }
        }

        /// <summary>
        /// Applies one value to the property named propName on every cell in the range. The name
        /// must match a public property of the cell type exactly, which is why each setter passes
        /// nameof of its own name.
        /// </summary>
        private void UpdateProperty(string propName, object value)
        {
            if (propName == null)
            {
                throw new ArgumentNullException(nameof(propName));
            }
            foreach (var cell in this)
            {
                // The lookup is repeated for each cell instead of being done once, so cells whose
                // runtime type differs can still each resolve the property by name.
                var prop = TypeDescriptor.GetProperties(cell)[propName];
                // A cell with no property of that name is skipped without error. A misspelled name
                // therefore changes nothing and raises no exception.
                if (prop != null)
                {
                    // The value arrives boxed as object and must be assignable to the cell
                    // property's type. A mismatch throws from SetValue partway through the loop,
                    // leaving the cells before it already updated.
                    prop.SetValue(cell, value);
                }
            }
        }
    }
}
