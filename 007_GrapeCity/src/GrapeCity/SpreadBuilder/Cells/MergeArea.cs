using System;
using System.Windows;

namespace GrapeCity.SpreadBuilder.Cells
{
    /// <summary>
    /// Represents a rectangular range of cells that are to be merged.
    /// </summary>
    public struct MergeArea
    {
        /// <summary>
        /// Fields are readonly, so an area never changes once constructed. The public constructor
        /// guarantees from &lt;= to on both axes.
        /// </summary>
        private readonly ushort _rowFrom;
        private readonly ushort _rowTo;
        private readonly ushort _columnFrom;
        private readonly ushort _columnTo;

        /// <summary>
        /// Four ushort fields of 2 bytes each give 8 bytes.
        /// </summary>
        public const short SizeOf = 8;

        /// <summary>
        /// An empty range with zero dimensions.
        /// </summary>
        public static readonly MergeArea Empty = new MergeArea(0, 0, 0, 0);

        /// <summary>
        /// Initializes a new instance of the <see cref="MergeArea"/> structure.
        /// </summary>
        /// <param name="rowFrom">Inclusive start row index of the area, zero based.</param>
        /// <param name="rowTo">Inclusive end row index of the area, zero based.</param>
        /// <param name="columnFrom">Inclusive start column index of the area, zero based.</param>
        /// <param name="columnTo">Inclusive end column index of the area, zero based.</param>
        /// <exception cref="ArgumentException">
        /// <c>rowFrom &gt; rowTo</c>  
        /// or 
        /// <c>columnFrom &gt; columnTo</c>
        /// </exception>
        public MergeArea(ushort rowFrom, ushort rowTo, ushort columnFrom, ushort columnTo)
        {
            // Only reversed bounds are rejected. Equal bounds are allowed and describe a single
            // row or column. The default struct value, built without this constructor, is also all
            // zeros.
            if (rowFrom > rowTo)
            {
                throw new ArgumentException(Resources.StartRowMustBeLessOrEqualEndRow, nameof(rowFrom));
            }
            if (columnFrom > columnTo)
            {
                throw new ArgumentException(Resources.StartColumnMustBeLessOrEqualEndColumn, nameof(columnFrom));
            }
            _rowFrom = rowFrom;
            _rowTo = rowTo;
            _columnFrom = columnFrom;
            _columnTo = columnTo;
        }
        /// <summary>
        /// Gets inclusive start row index, zero based.
        /// </summary>
        public ushort RowFrom { get { return _rowFrom; } }

        /// <summary>
        /// Gets inclusive end row index, zero based.
        /// </summary>
        public ushort RowTo { get { return _rowTo; } }

        /// <summary>
        /// Gets inclusive start column index, zero based.
        /// </summary>
        public ushort ColumnFrom { get { return _columnFrom; } }

        /// <summary>
        /// Gets inclusive end column index, zero based.
        /// </summary>
        public ushort ColumnTo { get { return _columnTo; } }

        /// <summary>
        /// Determines if a cell with the specified coordinates lies this range.
        /// </summary>
        /// <param name="row">The row index of the cell, zero based.</param>
        /// <param name="column">the column index of the cell, zero based.</param>
        /// <returns>
        /// true if the cell lies within this range; otherwise, false.
        /// </returns>
        public bool ContainsCell(int row, int column)
        {
            // Both bounds are inclusive on each axis. The int arguments are compared against
            // ushort fields, so a negative row or column always returns false.
            return _rowFrom <= row && _rowTo >= row 
                && _columnFrom <= column && ColumnTo >= column;
        }
    }
}
