using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using GrapeCity.SpreadBuilder.Cells;
using GrapeCity.SpreadBuilder.Imaging;
using GrapeCity.SpreadBuilder.Printing;
using GrapeCity.SpreadBuilder.Style;
using VELROVEX.ActiveReports.SpreadBuilder.OpenXmlConversion;

namespace GrapeCity.SpreadBuilder
{
    /// <summary>
    /// One worksheet owned by a DDSheets collection; its name is kept unique through the parent, so
    /// the sheet cannot exist without one.
    /// </summary>
    public class DDSheet
    {
        /// <summary>
        /// Row page breaks; each entry carries the break row and the column span it covers, as
        /// passed to AddHorizontalPageBreak.
        /// </summary>
        private readonly PageBreaks m_pageBreaksHorizontal = new PageBreaks();
        /// <summary>
        /// Column page breaks; each entry carries the break column and the row span it covers, as
        /// passed to AddVerticalPageBreak.
        /// </summary>
        private readonly PageBreaks m_pageBreaksVertical = new PageBreaks();
        /// <summary>
        /// Characters that VerifyName rejects anywhere in a sheet name.
        /// </summary>
        internal static char[] NAME_INVALID_CHAR_ARRAY = new char[] { ':', '\\', '/', '?', '*', '[', ']' };
        /// <summary>
        /// Row-keyed store of every cell value and cell XF index on the sheet; indexers take a flag
        /// that creates the row when it is missing.
        /// </summary>
        private BiffRowTable m_biffRowTable;
        /// <summary>
        /// Window settings whose option flags also back the Selected property; ResetWindow2 gives
        /// them their defaults.
        /// </summary>
        private Window2Record m_window2;

        private readonly ColumnInfoTable m_colInfos = new ColumnInfoTable();

        private MergeAreaCollection mergeAreasRecord;
        private readonly PageSetup pageSetup = new PageSetup();
        private bool displayGridLines = true;
        private DDSheets m_parentSheets;
        /// <summary>
        /// Only set here, so BWriteanIndexRecord reports true for every sheet.
        /// </summary>
        private bool m_bWriteanIndexRecord = true;
        /// <summary>
        /// Index of the last match found by GetHyperlink; SetHyperlink uses it to overwrite that
        /// entry in place.
        /// </summary>
        internal int m_ihyperlink;
        /// <summary>
        /// Rows, columns and link strings are parallel lists: the same index in each describes one
        /// hyperlink, so they must only grow together.
        /// </summary>
        internal List<int> m_hyperlinkrow = new List<int>();
        internal List<int> m_hyperlinkcol = new List<int>();
        internal List<string> m_hyperlinkStrings = new List<string>();
        /// <summary>
        /// Lines and images together give the drawing object count returned by CountMSOObj.
        /// </summary>
        internal List<LineObject> m_linelist = new List<LineObject>();
        internal List<ImageObject> imagesList = new List<ImageObject>();

        private string m_name = "";

        /// <summary>
        /// Initializes a new spreadsheet.
        /// </summary>
        internal DDSheet(DDSheets parentSheets, string name)
        {
            // ParentSheets is assigned before Name because the Name setter calls
            // ParentSheets.UpdateKey; reversing these lines would dereference a null parent.
            if (parentSheets == null)
            {
                throw new ArgumentNullException(nameof(parentSheets), Resources.bdz);
            }
            m_parentSheets = parentSheets;
            // m_name starts as "", so a new sheet registers itself with the parent through
            // UpdateKey("", name), and the name is validated like any rename.
            Name = name;
            m_biffRowTable = new BiffRowTable(this);
            ResetWindow2();
        }

        /// <summary>
        /// Recomputes each image's anchor from its stored offsets and display size. The left and
        /// top cell offsets come from GetScaledCellOffset, then ImageAnchorCalculator.Convert walks
        /// from the left column and top row by the display width and height to find the right and
        /// bottom cell and the offset inside it. Any anchor values passed to AddImage for the right
        /// and bottom corner are replaced, so this should run once column widths and row heights
        /// are final.
        /// </summary>
        public void FixImageOffset(bool autoRowHeight)
        {
            // No images means nothing to anchor; the early return also skips building the
            // calculator.
            if (imagesList == null || imagesList.Count == 0)
                return;

            int numberofimages = imagesList.Count;
            ImageAnchorCalculator cellconverter = new ImageAnchorCalculator(this);

            for (int i = 0; i < numberofimages; i++)
            {
                ImageObject image = imagesList[i];
                // The results are cast to short, so offsets outside the short range would wrap
                // instead of failing.
                image.head.dxL = (short)SpreadsheetHelper.GetScaledCellOffset(this, image.head.colL, image.leftOffset, false);
                image.head.dyT = (short)SpreadsheetHelper.GetScaledCellOffset(this, image.head.rwT, image.topOffset, true);
                // With automatic row heights the image is anchored to move with cells; otherwise
                // it only moves.
                image.AnchorType = autoRowHeight ? AnchorType.MoveWithCells : AnchorType.MoveOnly;
                // The false flag selects the column axis for the width walk; the call below passes
                // true for the row axis with the height.
                ImageAnchorCalculator.Convert(cellconverter,
                    image.head.colL, image.head.dxL, image.displayWidth,
                    false, out int colR, out int dxR);
                ImageAnchorCalculator.Convert(cellconverter,
                    image.head.rwT, image.head.dyT, image.displayHeight,
                    true, out int rwB, out int dyB);

                image.head.colR = colR;
                image.head.dxR = (short)dxR;
                image.head.rwB = rwB;
                image.head.dyB = (short)dyB;
            }
        }

        internal bool BWriteanIndexRecord => m_bWriteanIndexRecord;
        internal Window2Record Window2
        {
            get => m_window2;
            set => m_window2 = value;
        }
        public PageBreaks PageBreaksHorizontal => m_pageBreaksHorizontal;

        public PageBreaks PageBreaksVertical => m_pageBreaksVertical;

        public DDSheets ParentSheets => m_parentSheets;

        /// <summary>
        /// Setting the current name again returns before any check, so even the parent is not
        /// touched; a new name must be non-null and pass VerifyName before the parent's key is
        /// updated and the field changes.
        /// </summary>
        public string Name
        {
            get => m_name;
            set
            {
                if (value == m_name)
                    return;
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(Name));
                }
                if (!VerifyName(value))
                {
                    throw new InvalidDDSheetNameException(nameof(Name));
                }
                // The parent key moves from the old name to the new one before m_name changes, so
                // the parent and the sheet agree once the setter returns.
                ParentSheets.UpdateKey(m_name, value);
                m_name = value;
            }
        }
        internal ColumnInfoTable ColInfos => m_colInfos;

        internal BiffRowTable BiffRows => m_biffRowTable;

        internal MergeAreaCollection MergeAreasRecord => mergeAreasRecord;
        /// <summary>
        /// False both when no merge was ever added, so the collection was never created, and when
        /// all merges were removed.
        /// </summary>
        public bool HasMergeAreas => mergeAreasRecord != null && mergeAreasRecord.Count > 0;

        public bool DisplayGridLines
        {
            get => displayGridLines;
            set => displayGridLines = value;
        }

        public PageSetup PageSetup => pageSetup;

        internal int BoundSheetOffset { get; set; }

        internal uint SheetOffset { get; set; }
        internal uint IndexRecordOffset { get; set; }

        internal IList<GrapeCity.SpreadBuilder.Cells.MergeArea> FixedMergedCells => _fixedMergedCells;

        /// <summary>
        /// Reads only the IsSelected bit of the window options. Selecting also sets IsPaged, and
        /// deselecting clears both bits through their inverse masks, so the two flags always change
        /// together through this property.
        /// </summary>
        internal bool Selected
        {
            get => (m_window2.options & Window2Flags.IsSelected) != 0;

            set
            {
                if (value)
                {
                    m_window2.options |= (Window2Flags.IsSelected | Window2Flags.IsPaged);
                }
                else
                {
                    m_window2.options &= (Window2Flags.IsSelectedInverse);
                    m_window2.options &= (Window2Flags.IsPagedInverse);
                }
            }
        }
        public int ImagesCount => imagesList.Count;

        /// <summary>
        /// Both counts come from the row and column tables, not from the bounds returned by
        /// GetDimensions.
        /// </summary>
        public int RowsCount => BiffRows.rowCount();

        public int ColumnsCount => ColInfos.GetNumberofColumns();

        /// <summary>
        /// Each SetCellValue overload creates the row when it is missing, then hands the value to
        /// that row's cell list under the column index.
        /// </summary>
        internal void SetCellValue(int iRow, int iColumn, double dblValue)
        {
            BiffRows[iRow, true].BiffCells.AddNumber(iColumn, dblValue);
        }

        internal void SetCellValue(int iRow, int iColumn, string sValue)
        {
            BiffRows[iRow, true].BiffCells.AddLabelSST(iColumn, sValue);
        }

        /// <summary>
        /// Only False and True are written as booleans; any other value of the enum is written as
        /// an error cell with that value.
        /// </summary>
        internal void SetCellValue(int iRow, int iColumn, BiffCellBoolErrValues sValue)
        {
            BiffRow biffRow = BiffRows[iRow, true];
            switch (sValue)
            {
                case BiffCellBoolErrValues.False:
                    biffRow.BiffCells.AddBool(iColumn, false);
                    break;

                case BiffCellBoolErrValues.True:
                    biffRow.BiffCells.AddBool(iColumn, true);
                    break;

                default:
                    biffRow.BiffCells.AddError(iColumn, sValue);
                    break;
            }
        }

        internal void SetCellValueBlank(int iRow, int iColumn)
        {
            BiffRows[iRow, true].BiffCells.AddBlank(iColumn);
        }

        /// <summary>
        /// When bCreateIfNeeded is false, a missing row or a missing cell yields null; when true,
        /// both levels are created, so the result is a cell ready to receive an XF index.
        /// </summary>
        internal BiffCell GetBiffCell(int iRow, int iColumn, bool bCreateIfNeeded)
        {
            BiffRow biffRow = BiffRows[iRow, bCreateIfNeeded];
            if (biffRow == null)
                return null;
            BiffCell biffCell = biffRow.BiffCells[iColumn, bCreateIfNeeded];
            if (biffCell == null)
                return null;
            return biffCell;
        }

        /// <summary>
        /// The row indexer is called with true, so the row exists before the column is removed from
        /// it.
        /// </summary>
        internal void RemoveBiffCell(int row, int col)
        {
            BiffRow biffRow = BiffRows[row, true];
            if (biffRow != null)
            {
                biffRow.BiffCells.Remove(col);
            }
        }

        /// <summary>
        /// Only negative indices are rejected here; the returned DDCell is a light view over this
        /// sheet and the position, and no cell record is created at this point.
        /// </summary>
        public DDCell Cell(int iRow, int iColumn)
        {
            if (iRow < 0)
                throw new ArgumentOutOfRangeException(nameof(iRow), string.Format(Resources.bdc, "iColumn", "256"));
            if (iColumn < 0)
                throw new ArgumentOutOfRangeException(nameof(iColumn), string.Format(Resources.bdc, "iColumn", "256"));
            return new DDCell(this, iRow, iColumn);
        }

        /// <summary>
        /// Both corners must be non-null; the DDCells view is built from them without further
        /// checks here.
        /// </summary>
        public DDCells Cells(DDCell start, DDCell end)
        {
            if (start == null)
                throw new ArgumentNullException(nameof(start));
            if (end == null)
                throw new ArgumentNullException(nameof(end));
            return new DDCells(this, start, end);
        }

        /// <summary>
        /// A negative column throws; otherwise a DDColumn view for that column is returned.
        /// </summary>
        public DDColumn Columns(short column)
        {
            if (column < 0)
                throw new ArgumentOutOfRangeException(nameof(column), column, Resources.bbr);
            return new DDColumn(this, column);
        }

        private IList<GrapeCity.SpreadBuilder.Cells.MergeArea> _fixedMergedCells;
        /// <summary>
        /// Builds the final list of merge areas for output and fills every merged block with blank
        /// cells. Areas are copied from the merge collection, and any later area that overlaps an
        /// earlier kept area is dropped, so the earliest area wins. Each remaining block then gets
        /// a blank cell at every position except its top-left cell, and each of those cells takes
        /// the top-left cell's XF index, so borders and fills cover the whole block. The merge
        /// collection itself is left unchanged.
        /// </summary>
        internal void FixMergedCells()
        {
            _fixedMergedCells = new List<GrapeCity.SpreadBuilder.Cells.MergeArea>();
            if (mergeAreasRecord != null && mergeAreasRecord.Count > 0)
            {
                foreach (GrapeCity.SpreadBuilder.Cells.MergeArea mergeArea in mergeAreasRecord)
                {
                    _fixedMergedCells.Add(mergeArea);
                }

                // Keyed by list position, so an area already marked as overlapping is never used
                // again as the base of a later comparison.
                var intersectMergeArea = new Dictionary<int, GrapeCity.SpreadBuilder.Cells.MergeArea>();

                for (int i = 0; i < _fixedMergedCells.Count; i++)
                {
                    if (!intersectMergeArea.ContainsKey(i))
                    {
                        var ma1 = _fixedMergedCells[i];

                        for (int j = i + 1; j < _fixedMergedCells.Count; j++)
                        {
                            if (!intersectMergeArea.ContainsKey(j))
                            {
                                var ma2 = _fixedMergedCells[j];

                                // Column ranges overlap when the second area starts at or before
                                // the first and reaches its first column, or starts inside the
                                // first area's columns. Example: columns 0 to 2 against 2 to 4
                                // gives 2 >= 0 and 2 <= 2, so they overlap.
                                if (((ma2.ColumnFrom <= ma1.ColumnFrom && ma2.ColumnTo >= ma1.ColumnFrom) ||
                                    (ma2.ColumnFrom >= ma1.ColumnFrom && ma2.ColumnFrom <= ma1.ColumnTo)))
                                {
                                    // The same test on rows; an area is dropped only when both its
                                    // rows and columns overlap. Example: rows 0 to 1 against rows
                                    // 1 to 3 overlap at row 1, so with the column example above
                                    // the second area is removed.
                                    if (((ma2.RowFrom <= ma1.RowFrom && ma2.RowTo >= ma1.RowFrom) ||
                                        ma2.RowFrom >= ma1.RowFrom && ma2.RowFrom <= ma1.RowTo))
                                    {
                                        intersectMergeArea.Add(j, ma2);
                                    }
                                }
                            }
                        }
                    }
                }

                // Removal waits until the scan is done, because removing during the nested loops
                // would shift the positions stored as keys.
                foreach (var mergeArea in intersectMergeArea.Values)
                {
                    _fixedMergedCells.Remove(mergeArea);
                }

                foreach (var mergeArea in _fixedMergedCells)
                {
                    // The top-left cell is created if missing, so a merge over empty cells still
                    // has an XF index to copy.
                    var xfIndex = this.GetBiffCell(mergeArea.RowFrom, mergeArea.ColumnFrom, true).XFIndex;
                    for (var i = mergeArea.RowFrom; i <= mergeArea.RowTo; i++)
                    {
                        for (var j = mergeArea.ColumnFrom; j <= mergeArea.ColumnTo; j++)
                        {
                            if (j != mergeArea.ColumnFrom || i != mergeArea.RowFrom)
                            {
                                // SetCellValueBlank creates the cell, so the lookup right after
                                // with bCreateIfNeeded false finds it.
                                this.SetCellValueBlank(i, j);
                                this.GetBiffCell(i, j, false).XFIndex = xfIndex;
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// The book maps the current XF index plus one changed property to the index of the
        /// resulting format, and that index is stored on the cell.
        /// </summary>
        internal void SetXFProp(int iRow, int iCol, XFPropID propid, short val)
        {
            ushort xfid;
            var biffCell = GetBiffCell(iRow, iCol, true);
            if (biffCell == null)
                xfid = (ushort)15; // our default xfid
            else
                xfid = (ushort)biffCell.XFIndex;

            xfid = (ushort)m_parentSheets.OwnerBook.XFTrans_SetProperty(xfid, propid, val);
            biffCell.XFIndex = xfid;
        }

        /// <summary>
        /// Reads a format property without creating the cell; a missing cell reports the property
        /// of XF index 15.
        /// </summary>
        internal short GetXFProp(int iRow, int iCol, XFPropID propid)
        {
            ushort xfid;
            var biffCell = GetBiffCell(iRow, iCol, false);
            if (biffCell == null)
                xfid = (ushort)15;
            else
                xfid = (ushort)biffCell.XFIndex;
            return ParentSheets.OwnerBook.XF_GetProperty(xfid, propid);
        }

        /// <summary>
        /// Read-only lookup used by every getter below, so reading a format never adds cells or
        /// rows.
        /// </summary>
        private ushort GetXFIndex(int iRow, int iCol)
        {
            ushort xfid;
            var biffCell = GetBiffCell(iRow, iCol, false);
            if (biffCell == null)
                xfid = (ushort)15;
            else
                xfid = (ushort)biffCell.XFIndex;
            return xfid;
        }

        /// <summary>
        /// if a cell is not created, retrieved the XFRecord of the default xfid
        /// </summary>
        internal XFRecord GetCellXF(int iRow, int iCol)
        {
            var xfid = (ushort)GetXFIndex(iRow, iCol);

            return ParentSheets.OwnerBook.XFRecords.GetModifiableXFRecord(xfid);
        }

        /// <summary>
        /// to set the border color of a border. WhichBorder can't be Vert, Horizon
        /// </summary>
        internal void SetBorderColor(int row, int col, BiffColor color, WhichBorder theBorder)
        {
            var biffCell = GetBiffCell(row, col, true);
            var oldxf = (ushort)biffCell.XFIndex;

            var oldXFRecord = ParentSheets.OwnerBook.XFRecords.GetModifiableXFRecord(oldxf);

            BiffColor oldColor;

            // For a border outside the five handled cases, the old color is taken as 0 and no
            // field is set on the clone further down.
            switch (theBorder)
            {
                case WhichBorder.Bottom:
                    oldColor = ParentSheets.OwnerBook.GetColor(oldXFRecord.m_bBottomColor);
                    break;
                case WhichBorder.Diagonal:
                    oldColor = ParentSheets.OwnerBook.GetColor(oldXFRecord.m_bDiagColor);
                    break;
                case WhichBorder.Left:
                    oldColor = ParentSheets.OwnerBook.GetColor(oldXFRecord.m_bLeftColor);
                    break;
                case WhichBorder.Right:
                    oldColor = ParentSheets.OwnerBook.GetColor(oldXFRecord.m_bRightColor);
                    break;
                case WhichBorder.Top:
                    oldColor = ParentSheets.OwnerBook.GetColor(oldXFRecord.m_bTopColor);
                    break;
                default:
                    oldColor = (BiffColor)0u;
                    break;
            }
            // When the color already matches, the cell's XF index is left as it is.
            if (color == oldColor)
            {
                return;
            }
            // The 7-bit variant of the color index lookup is used for border colors here, while
            // images and lines in this class use GetColorIndexFromColor.
            var colorIndex = ParentSheets.OwnerBook.GetColorIndexFromColor7Bit(color);
            var modifiableXFRecord = oldXFRecord.GetWritableClone();
            switch (theBorder)
            {
                case WhichBorder.Bottom:
                    modifiableXFRecord.m_bBottomColor = colorIndex;
                    break;
                case WhichBorder.Diagonal:
                    modifiableXFRecord.m_bDiagColor = colorIndex;
                    break;
                case WhichBorder.Left:
                    modifiableXFRecord.m_bLeftColor = colorIndex;
                    break;
                case WhichBorder.Right:
                    modifiableXFRecord.m_bRightColor = colorIndex;
                    break;
                case WhichBorder.Top:
                    modifiableXFRecord.m_bTopColor = colorIndex;
                    break;
            }
            // GetXFIndex on the record table gives the index for the cloned record, which becomes
            // the cell's format.
            biffCell.XFIndex = ParentSheets.OwnerBook.XFRecords.GetXFIndex(modifiableXFRecord);
        }

        /// <summary>
        /// To get the color of a border. WhichBorder can't be Vert, Horizon
        /// </summary>
        internal BiffColor GetBorderColor(int row, int col, WhichBorder theBorder)
        {
            var xfid = (ushort)GetXFIndex(row, col);

            var xfRecord = ParentSheets.OwnerBook.XFRecords.GetModifiableXFRecord(xfid);
            ushort colorIndex;
            switch (theBorder)
            {
                case WhichBorder.Bottom:
                    colorIndex = xfRecord.m_bBottomColor;
                    break;
                case WhichBorder.Diagonal:
                    colorIndex = xfRecord.m_bDiagColor;
                    break;
                case WhichBorder.Left:
                    colorIndex = xfRecord.m_bLeftColor;
                    break;
                case WhichBorder.Right:
                    colorIndex = xfRecord.m_bRightColor;
                    break;
                case WhichBorder.Top:
                    colorIndex = xfRecord.m_bTopColor;
                    break;
                default:
                    colorIndex = 0;
                    break;
            }
            return ParentSheets.OwnerBook.GetColor(colorIndex);
        }

        /// <summary>
        /// Only values 0 to 3 are accepted; when the stored diagonal type already equals the value,
        /// nothing changes, otherwise a clone with the new type replaces the cell's XF index.
        /// </summary>
        internal void SetBorderDiagonalEnum(int row, int col, BorderDiagonalStyles val)
        {
            if (((byte)val) < 0 || ((byte)val) > 3)
            {
                throw new ArgumentOutOfRangeException(nameof(val), val, Resources.bbo);
            }

            var biffCell = GetBiffCell(row, col, true);
            var oldxf = (ushort)biffCell.XFIndex;

            var oldXFRecord = ParentSheets.OwnerBook.XFRecords.GetModifiableXFRecord(oldxf);
            if (((byte)val) == oldXFRecord.m_bdgDiagonalType)
            {
                return;
            }
            var modifiableXFRecord = oldXFRecord.GetWritableClone();
            modifiableXFRecord.m_bdgDiagonalType = (byte)val;
            biffCell.XFIndex = ParentSheets.OwnerBook.XFRecords.GetXFIndex(modifiableXFRecord);
        }

        internal BorderDiagonalStyles GetBorderDiagonalEnum(int row, int col)
        {
            var xfid = GetXFIndex(row, col);
            return (BorderDiagonalStyles)ParentSheets.OwnerBook.XFRecords.GetModifiableXFRecord(xfid).m_bdgDiagonalType;
        }

        /// <summary>
        /// The book computes the new XF index for the fill color change in one call, instead of the
        /// clone steps used by the border setters.
        /// </summary>
        internal void SetFillColor(int row, int col, Color netColor)
        {
            var biffCell = GetBiffCell(row, col, true);
            biffCell.XFIndex = ParentSheets.OwnerBook.XFTrans_SetFillForeColor((ushort)biffCell.XFIndex, netColor);
        }

        internal Color GetFillColor(int row, int col)
        {
            var xfid = GetXFIndex(row, col);
            return ParentSheets.OwnerBook.XF_GetFillColor(xfid);
        }

        /// <summary>
        /// The .NET color is converted to BiffColor before the book computes the XF index with the
        /// new text color.
        /// </summary>
        internal void SetTextColor(int row, int col, Color netColor)
        {
            var biffCell = GetBiffCell(row, col, true);
            var color = (BiffColor)netColor;

            var xfid = (ushort)biffCell.XFIndex;
            xfid = ParentSheets.OwnerBook.XFTrans_SetTextColor(xfid, color);
            biffCell.XFIndex = xfid;
        }

        internal Color GetTextColor(int row, int col)
        {
            var xfid = GetXFIndex(row, col);
            return ParentSheets.OwnerBook.XF_GetTextColor(xfid);
        }

        internal void SetFontName(int row, int col, string val)
        {
            var biffCell = GetBiffCell(row, col, true);
            var xfid = (ushort)biffCell.XFIndex;
            xfid = ParentSheets.OwnerBook.XFTrans_SetFontName(xfid, val);

            biffCell.XFIndex = xfid;
        }

        internal string GetFontName(int row, int col)
        {
            var xfid = GetXFIndex(row, col);
            return ParentSheets.OwnerBook.XF_GetFontName(xfid);
        }

        internal void SetFontBold(int row, int col, bool flag)
        {
            var biffCell = GetBiffCell(row, col, true);
            var xfid = (ushort)biffCell.XFIndex;
            xfid = ParentSheets.OwnerBook.XFTrans_SetFontBold(xfid, flag);

            biffCell.XFIndex = xfid;
        }

        internal bool GetFontBold(int row, int col)
        {
            var xfid = GetXFIndex(row, col);
            return ParentSheets.OwnerBook.XF_GetFontBold(xfid);
        }

        internal void SetFontItalic(int row, int col, bool flag)
        {
            var biffCell = GetBiffCell(row, col, true);
            var xfid = (ushort)biffCell.XFIndex;
            xfid = ParentSheets.OwnerBook.XFTrans_SetFontItalic(xfid, flag);

            biffCell.XFIndex = xfid;
        }

        internal bool GetFontItalic(int row, int col)
        {
            var xfid = GetXFIndex(row, col);
            return ParentSheets.OwnerBook.XF_GetFontItalic(xfid);
        }

        /// <summary>
        /// When adjustRowHeight is set and bit 64 of the row options is clear, meaning the row is
        /// auto-sized (see GetRowAutoSize), the row may grow to fit the font. The height is in
        /// twentieths of a point: 11 points gives 11 / 0.05 = 220. The row only grows; a smaller
        /// font never shrinks an existing height.
        /// </summary>
        internal void SetFontSize(int row, int col, double val, bool adjustRowHeight)
        {
            var biffCell = GetBiffCell(row, col, true);

            if (adjustRowHeight)
            {
                var biffRow = BiffRows[row, true];
                if ((biffRow.m_bOptions & 64) == 0)
                {
                    var newHeight = (int)(val / 0.05);
                    if (newHeight > biffRow.m_wRowHeight)
                    {
                        biffRow.m_wRowHeight = (short)newHeight;
                    }
                }
            }

            var xfid = (ushort)biffCell.XFIndex;
            xfid = ParentSheets.OwnerBook.XFTrans_SetFontSize(xfid, val);

            biffCell.XFIndex = xfid;
        }

        internal double GetFontSize(int row, int col)
        {
            var xfid = GetXFIndex(row, col);
            return ParentSheets.OwnerBook.XF_GetFontSize(xfid);
        }

        internal void SetFontUnderlineStyle(int row, int col, FontUnderlineStyles style)
        {
            var biffCell = GetBiffCell(row, col, true);
            var xfid = (ushort)biffCell.XFIndex;
            xfid = ParentSheets.OwnerBook.XFTrans_SetFontUnderlineStyle(xfid, style);

            biffCell.XFIndex = xfid;
        }

        internal FontUnderlineStyles GetFontUnderlineStyle(int row, int col)
        {
            var xfid = GetXFIndex(row, col);
            return ParentSheets.OwnerBook.XF_GetFontUnderlineStyle(xfid);
        }

        /// <summary>
        /// Null or longer than 255 characters throws. A format equal to the cell's current format
        /// string changes nothing; otherwise the book's format table supplies the id for the string
        /// and a cloned XF record carrying that id becomes the cell's format.
        /// </summary>
        internal void SetFormat(int row, int col, string sFormat)
        {
            if (sFormat == null)
            {
                throw new ArgumentNullException(nameof(sFormat), Resources.beh);
            }
            if (sFormat.Length > 255)
            {
                throw new ArgumentException(Resources.bei, nameof(sFormat));
            }
            var biffCell = GetBiffCell(row, col, true);
            var oldxf = (ushort)biffCell.XFIndex;

            var oldXFRecord = ParentSheets.OwnerBook.XFRecords.GetModifiableXFRecord(oldxf);

            var oldFormat = ParentSheets.OwnerBook.m_formats.GetFormatById(oldXFRecord.FormatID);
            if (string.Equals(sFormat, oldFormat))
            {
                return;
            }
            var formatindex = ParentSheets.OwnerBook.m_formats.GetIdFromFormat(sFormat);

            var modifiableXFRecord = oldXFRecord.GetWritableClone();
            modifiableXFRecord.FormatID = formatindex;
            biffCell.XFIndex = ParentSheets.OwnerBook.XFRecords.GetXFIndex(modifiableXFRecord);
        }

        /// <summary>
        /// Resolves the cell's XF record, then the record's format id, back to the format string.
        /// </summary>
        internal string GetFormat(int row, int col)
        {
            var xfid = GetXFIndex(row, col);
            var xfRecord = ParentSheets.OwnerBook.XFRecords.GetModifiableXFRecord(xfid);
            return ParentSheets.OwnerBook.m_formats.GetFormatById(xfRecord.FormatID);
        }

        /// <summary>
        /// Same copy-on-write path as SetFormat, skipped when the wrap flag already has the
        /// requested value.
        /// </summary>
        internal void SetWrapText(int row, int col, bool val)
        {
            var biffCell = GetBiffCell(row, col, true);
            var oldxf = (ushort)biffCell.XFIndex;

            var oldXFRecord = ParentSheets.OwnerBook.XFRecords.GetModifiableXFRecord(oldxf);

            if (val == oldXFRecord.WrapText)
            {
                return;
            }
            var modifiableXFRecord = oldXFRecord.GetWritableClone();
            modifiableXFRecord.WrapText = val;
            biffCell.XFIndex = ParentSheets.OwnerBook.XFRecords.GetXFIndex(modifiableXFRecord);
        }
        /// <summary>
        /// Builds one record per stored hyperlink from the three parallel lists at the same index;
        /// the records are produced lazily as the caller enumerates.
        /// </summary>
        internal IEnumerable<HyperlinkRecord> GetAllHyperlinks()
        {
            var count = m_hyperlinkrow.Count;
            for (var i = 0; i < count; i++)
            {
                yield return new HyperlinkRecord
                {
                    column = m_hyperlinkcol[i],
                    rw = m_hyperlinkrow[i],
                    thelink = m_hyperlinkStrings[i]
                };
            }
        }

        /// <summary>
        /// The row table reports -1 when there is no first or last row or column; each -1 becomes
        /// 0, so an empty sheet yields all-zero dimensions.
        /// </summary>
        internal DimensionsRecord GetDimensions()
        {
            var tempColFirst = BiffRows.ColFirst();
            var tempColLast = BiffRows.ColLast();
            var tempRwFirst = BiffRows.RwFirst();
            var tempRwLast = BiffRows.RwLast();
            return new DimensionsRecord
            {
                rwFirst = tempRwFirst == -1 ? 0 : tempRwFirst,
                rwLast = tempRwLast == -1 ? 0 : tempRwLast,
                colFirst = tempColFirst == -1 ? 0 : tempColFirst,
                colLast = tempColLast == -1 ? 0 : tempColLast
            };
        }

        /// <summary>
        /// A new position appends to all three lists. For a position that already has a link,
        /// GetHyperlink has just set m_ihyperlink to its index, and only the string at that index
        /// is replaced, so the two calls must stay in this order.
        /// </summary>
        internal void SetHyperlink(int row, int col, string sLink)
        {
            try
            {
                var item = GetHyperlink(row, col);
                if (item == null)
                {
                    m_hyperlinkrow.Add(row);
                    m_hyperlinkcol.Add(col);
                    m_hyperlinkStrings.Add(sLink);
                }
                else
                {
                    m_hyperlinkStrings[m_ihyperlink] = sLink;
                }
            }
            catch (Exception e)
            {
                var count = m_hyperlinkStrings.Count;
                m_hyperlinkcol.Capacity = count;
                m_hyperlinkcol.Capacity = count;
                m_hyperlinkrow.Capacity = count;
                throw e;
            }
        }

        /// <summary>
        /// Linear search by row and column; on a hit it records the index in m_ihyperlink before
        /// returning the string, and it returns null when no link exists at that position.
        /// </summary>
        internal string GetHyperlink(int row, int col)
        {
            var num = m_hyperlinkStrings.Count;
            for (var i = 0; i < num; i++)
            {
                if (row == m_hyperlinkrow[i] && col == m_hyperlinkcol[i])
                {
                    m_ihyperlink = i;
                    return m_hyperlinkStrings[i];
                }
            }
            return null;
        }

        /// <summary>
        /// A missing cell reports the wrap flag of the default XF record, since GetXFIndex falls
        /// back to 15.
        /// </summary>
        internal bool GetWrapText(int row, int col)
        {
            var xfid = (ushort)GetXFIndex(row, col);
            var xfRecord = ParentSheets.OwnerBook.XFRecords.GetModifiableXFRecord(xfid);
            return xfRecord.WrapText;
        }

        /// <summary>
        /// The break is stored with the column range it spans; both page break methods take ushort
        /// values, so negative positions cannot be passed.
        /// </summary>
        public void AddHorizontalPageBreak(ushort row, ushort columnstart, ushort columnend)
        {
            m_pageBreaksHorizontal.AddPageBreak(row, columnstart, columnend);
        }

        public void AddVerticalPageBreak(ushort col, ushort rowstart, ushort rowend)
        {
            m_pageBreaksVertical.AddPageBreak(col, rowstart, rowend);
        }

        /// <summary>
        /// Resets cell data, column formats, lines, window settings and both page break lists.
        /// Images, merge areas and hyperlinks are not touched here.
        /// </summary>
        public void Clear()
        {
            m_colInfos.CleanupFormats(null);
            BiffRows.Clear();
            CleanupLines();
            ResetWindow2();
            m_pageBreaksHorizontal.Clear();
            m_pageBreaksVertical.Clear();
        }

        /// <summary>
        /// Default window state: grid, headers, zero values, outline and paged view on, with
        /// IsSelected off, so a new or cleared sheet reports Selected as false.
        /// </summary>
        private void ResetWindow2()
        {
            m_window2.options = Window2Flags.DisplayGrid | Window2Flags.DisplayRowColHeaders |
                                  Window2Flags.DisplayZeroValues | Window2Flags.DefaultHeader |
                                  Window2Flags.DisplayOutline | Window2Flags.IsPaged;

            m_window2.firstVisibleRow = 0;
            m_window2.firstVisibleColumn = 0;
            m_window2.gridColor = 64;
            m_window2.previewMagnification = 0;
            m_window2.normalMagnification = 0;
            m_window2.reserved = 0;
            m_window2.firstVisibleRow = 0;
            m_window2.firstVisibleColumn = 0;
            m_window2.gridColor = 64;
            m_window2.previewMagnification = 0;
            m_window2.normalMagnification = 0;
            m_window2.reserved = 0;
        }

        private void CleanupImages()
        {
            imagesList.Clear();
        }

        private void CleanupLines()
        {
            m_linelist.Clear();
        }

        /// <summary>
        ///  Set the height for the given row
        /// </summary>
        /// <param name="row">the zero-based index of the row that height is to be set.</param>
        /// <param name="height">height of the row, it's in unit of point*20.</param>
        public void SetRowHeight(int row, short height)
        {
            // The row is created when missing, the raw height is stored, and the row's own
            // SetRowHeight is called right after.
            var biffRow = BiffRows[row, true];
            biffRow.m_wRowHeight = height;
            biffRow.SetRowHeight();
        }

        /// <summary>
        /// The width is converted to column units with the book's pixels-per-character value, then
        /// cast to ushort.
        /// </summary>
        public void SetColumnWidth(short col, float width)
        {
            ColInfos.SetColumnWidth(col, (ushort)SpreadsheetHelper.WidthToColumnUnits(width, ParentSheets.OwnerBook.PixelsPerChar));
        }

        /// <summary>
        /// A row that does not exist reports 255 without creating it.
        /// </summary>
        internal short GetRowHeight(int row)
        {
            var biffRow = BiffRows[row, false];
            if (biffRow == null)
            {
                return 255;
            }
            return biffRow.m_wRowHeight;
        }

        /// <summary>
        /// Bit 64 of the row options marks a fixed height: enabling auto-size clears it with mask
        /// 191 (all bits but 64), disabling sets it. SetFontSize reads this bit before growing the
        /// row.
        /// </summary>
        public void SetRowAutoSize(int row, bool flag)
        {
            var biffRow = BiffRows[row, true];
            if (flag)
            {
                biffRow.m_bOptions &= 191;
            }
            else
            {
                biffRow.m_bOptions |= 64;
            }
        }

        /// <summary>
        /// A missing row counts as auto-sized, matching a row whose bit 64 is clear.
        /// </summary>
        internal bool GetRowAutoSize(int row)
        {
            var biffRow = BiffRows[row, false];
            if (biffRow == null)
            {
                return true;
            }
            return ((biffRow.m_bOptions & 64) == 0);
        }

        /// <summary>
        /// Returns a DDRow view for the index without checking it or creating the row.
        /// </summary>
        public DDRow Rows(int iRow)
        {
            return new DDRow(this, iRow);
        }

        /// <summary>
        /// Adds one picture anchored between two cells. The corners are range-checked, the right
        /// and bottom corners may not come before the left and top, and only EMF or PNG data, as
        /// detected from the bytes, is accepted. Display size, crop values and the left and top
        /// offsets are stored for FixImageOffset, which later recomputes the anchor offsets and the
        /// right and bottom corner.
        /// </summary>
        public void AddImage(byte[] imageData, ImageInfo imageOptions, Color lineColor, Color backColor,
            int columnLeft, short dxL, int rowTop, short dyT, int columnRight, short dxR, int rowBottom, short dyB, string hyperlink)
        {
            RangeValidator.EnsurePostive(columnLeft, nameof(columnLeft));
            RangeValidator.EnsurePostive(rowTop, nameof(rowTop));
            RangeValidator.EnsurePostive(columnRight, nameof(columnRight));
            RangeValidator.EnsurePostive(rowBottom, nameof(rowBottom));
            if (columnRight < columnLeft)
                throw new SpreadBuilderException(Resources.bdn);
            if (rowBottom < rowTop)
                throw new SpreadBuilderException(Resources.bdo);

            var mimeType = ImageTypeDetector.GetMimeType(imageData);
            if (mimeType != "image/x-emf" && mimeType != "image/png")
                throw new SpreadBuilderException(Resources.bes);

            var newimage = new ImageObject(imageData,
                (mimeType == "image/x-emf" ? MSOBLIPTYPE.msoblipEMF : MSOBLIPTYPE.msoblipPNG));

            // Line style 15 is handled as no line: the line color index becomes 0 here and the
            // line style byte becomes 255 further down.
            if (imageOptions.LineStyle != (ImageLineStyle)15) //none
            {
                newimage.linecolorindex = ParentSheets.OwnerBook.GetColorIndexFromColor((BiffColor)lineColor);
            }
            else
            {
                newimage.linecolorindex = 0;
            }
            // Without a fill pattern the back color index is 0 and the fill flag below is 0.
            if (imageOptions.FillPattern)
            {
                newimage.backcolorindex = ParentSheets.OwnerBook.GetColorIndexFromColor((BiffColor)backColor);
            }
            else
            {
                newimage.backcolorindex = 0;
            }
            // Null and empty hyperlinks are both stored as an empty string, so later code reads a
            // non-null value.
            if ((hyperlink != null) && (hyperlink.Length > 0))
            {
                newimage.m_hyperlink = hyperlink;
            }
            else
            {
                newimage.m_hyperlink = "";
            }
            newimage.head.grbit.fMove = imageOptions.MoveWithCells;
            newimage.head.grbit.fAutoSize = imageOptions.AutoSize;
            newimage.tail.fls = (byte)(imageOptions.FillPattern ? 1 : 0);
            newimage.tail.fAutofill = (byte)(imageOptions.AutoFill ? 1 : 0);

            if ((ImageLineStyle)15 == imageOptions.LineStyle)
            {
                newimage.tail.lns = 255;
            }
            else
            {
                newimage.tail.lns = (byte)imageOptions.LineStyle;
            }
            newimage.tail.lnw = (byte)imageOptions.LineWeight;
            newimage.head.colL = columnLeft;
            newimage.head.dxL = dxL;
            newimage.head.rwT = rowTop;
            newimage.head.dyT = dyT;
            newimage.head.colR = columnRight;
            newimage.head.dxR = dxR;
            newimage.head.rwB = rowBottom;
            newimage.head.dyB = dyB;
            // The BIFF8 color, weight and style fields keep the raw option values alongside the
            // converted index and style fields above.
            newimage.biff8linecolor = (BiffColor)lineColor;
            newimage.biff8backcolor = (BiffColor)backColor;
            newimage.biff8lineweight = (byte)imageOptions.LineWeight;
            newimage.biff8linestyle = (byte)imageOptions.LineStyle;
            newimage.displayWidth = imageOptions.DisplayWidth;
            newimage.displayHeight = imageOptions.DisplayHeight;
            newimage.cropY2Guide = imageOptions.CropFromBottom;
            newimage.cropY1Guide = imageOptions.CropFromTop;
            newimage.cropX1Guide = imageOptions.CropFromLeft;
            newimage.cropX2Guide = imageOptions.CropFromRight;
            newimage.lineWidthGuide = imageOptions.LineWidth;
            newimage.topOffset = imageOptions.Top;
            newimage.leftOffset = imageOptions.Left;

            imagesList.Add(newimage);
        }

        /// <summary>
        /// Adds one line shape from a LineInfo. The line is put into the list first, but since it
        /// is one object, the fields set afterwards still reach the stored line. The weight in
        /// points is reduced to the 0 to 3 range for the tail record, while the BIFF8 fields keep
        /// the original weight, style and color.
        /// </summary>
        public void AddLine(LineInfo li)
        {
            var line = new LineObject();

            m_linelist.Add(line);
            line.head.colL = li.ColumnLeft;
            line.head.dxL = li.dxL;
            line.head.rwT = li.RowTop;
            line.head.dyT = li.dyT;
            line.head.colR = li.ColumnRight;
            line.head.dxR = li.dxR;
            line.head.rwB = li.RowBottom;
            line.head.dyB = li.dyB;
            line.tail.iqu = (byte)li.iQu;
            line.biff8lineweight = li.Weight;
            line.tail.lnw = (byte)pointstoBiff7lineweight(li.Weight);
            line.tail.lns = (byte)li.Style;
            // The old transparent style is written as 255 in the style byte, like an image with no
            // line.
            if (LineStyles.OldTransparent == li.Style)
            {
                line.tail.lns = 255;
            }
            line.biff8linestyle = (int)li.Style;
            var color = (BiffColor)li.Color;
            line.biff8linecolor = color;
            line.colorIndex = ParentSheets.OwnerBook.GetColorIndexFromColor(color);
            line.tail.fAuto = (byte)(li.fAuto ? 1 : 0);
            // MoveSize means size with cells, NoMoveNoSize means neither, and any other move type
            // means move only.
            switch (li.MoveType)
            {
                case SBFloatingMoveType.MoveSize:
                    line.head.grbit.fMove = false;
                    line.head.grbit.fAutoSize = true;
                    break;
                case SBFloatingMoveType.NoMoveNoSize:
                    line.head.grbit.fMove = false;
                    line.head.grbit.fAutoSize = false;
                    break;
                default:
                    line.head.grbit.fMove = true;
                    line.head.grbit.fAutoSize = false;
                    break;
            }
            // Arrow head flags for the tail record, traced: start None gives 0; start Normal gives
            // 1; any other start style gives 2. When the start style is not None and equals the
            // end style, 2 is added, so Normal at both ends gives 3 and any other matching pair
            // gives 4.
            byte b2 = 0;
            if (li.StartAHStyle != LineArrowHeadStyles.None)
            {
                b2 = 2;
            }

            if (li.StartAHStyle == LineArrowHeadStyles.Normal)
            {
                b2 = 1;
            }
            if (li.StartAHStyle != LineArrowHeadStyles.None && li.StartAHStyle == li.EndAHStyle)
            {
                b2 = (byte)(b2 + 2);
            }

            if (li.StartAHStyle != LineArrowHeadStyles.None)
            {
                line.ah.hasstart = true;
            }
            line.ah.startstyle = (byte)li.StartAHStyle;
            if (li.EndAHStyle != LineArrowHeadStyles.None)
            {
                line.ah.hasend = true;
            }
            line.ah.endstyle = (byte)li.EndAHStyle;

            line.tail.es = b2;
            line.ah.startwidth = (byte)(int)li.StartAHWidth;
            line.ah.endwidth = (byte)(int)li.EndAHWidth;
            // The start width is placed from bit 4 and the start length from bit 8 of the same
            // value. Example: b2 = 1, width 1, length 2 gives 1 | 0x10 | 0x200 = 0x211.
            line.tail.es = (ushort)(line.tail.es | (((ushort)(int)li.StartAHWidth) << 4));
            line.ah.startlength = (byte)(int)li.StartAHLength;
            line.ah.endlength = (byte)(int)li.EndAHLength;
            line.tail.es = (ushort)(line.tail.es | (((ushort)(int)li.StartAHLength) << 8));
        }

        /// <summary>
        /// Images and lines together; Excel stores both as drawing objects.
        /// </summary>
        internal int CountMSOObj()
        {
            return imagesList.Count + m_linelist.Count;
        }

        /// <summary>
        /// Rounds a point weight down into 0 to 3: 2 gives 2, 5 gives 3, and 0 or a negative value
        /// gives 0.
        /// </summary>
        private int pointstoBiff7lineweight(int points)
        {
            if (points >= 3)
            {
                return 3;
            }

            if (points >= 2)
            {
                return 2;
            }

            if (points >= 1)
            {
                return 1;
            }

            return 0;

        }

        /// <summary>
        /// The counts are added to the start position, so row 2 with a count of 3 gives a last row
        /// of 5. The sums are cast to ushort and wrap past 65535, for example 65535 + 1 becomes 0.
        /// The collection is created on first use.
        /// </summary>
        internal void MergeCells(ushort row, ushort column, ushort numberOfRowsToMerge, ushort numberOfColumnsToMerge)
        {
            if (mergeAreasRecord == null)
            {
                mergeAreasRecord = new MergeAreaCollection();
            }
            ushort rowFrom, colFrom, rowTo, colTo;

            rowFrom = row;
            colFrom = column;

            rowTo = (ushort)(rowFrom + numberOfRowsToMerge);
            colTo = (ushort)(colFrom + numberOfColumnsToMerge);

            mergeAreasRecord.AddNew(rowFrom, rowTo, colFrom, colTo);
        }

        /// <summary>
        /// Linear scan; true as soon as any merge area contains the cell.
        /// </summary>
        public bool IsMerged(int row, int column)
        {
            if (mergeAreasRecord == null)
            {
                return false;
            }

            var num = mergeAreasRecord.Count;
            if (num > 0)
            {
                for (var i = 0; i < num; i++)
                {
                    if (mergeAreasRecord[i].ContainsCell(row, column))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Removes only the first merge area that contains the cell, then stops; a cell with no
        /// merge leaves the collection unchanged.
        /// </summary>
        public void UnMergeCells(int row, int column)
        {
            if (mergeAreasRecord == null)
            {
                return;
            }

            var num = mergeAreasRecord.Count;
            if (num > 0)
            {
                for (var i = 0; i < num; i++)
                {
                    if (mergeAreasRecord[i].ContainsCell(row, column))
                    {
                        mergeAreasRecord.RemoveAt(i);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as the other font setters: the book returns the XF index for the strike-out
        /// change, and the cell stores it.
        /// </summary>
        internal void SetFontStrikeOut(int row, int col, bool flag)
        {
            var biffCell = GetBiffCell(row, col, true);
            var xfid = (ushort)biffCell.XFIndex;
            xfid = ParentSheets.OwnerBook.XFTrans_SetFontStrikeOut(xfid, flag);

            biffCell.XFIndex = xfid;
        }

        internal bool GetFontStrikeOut(int row, int col)
        {
            var xfid = GetXFIndex(row, col);
            return ParentSheets.OwnerBook.XF_GetFontStrikeOut(xfid);
        }

        /// <summary>
        /// Verifies that a name is valid.
        /// </summary>
        /// <remarks>
        /// Invalid values: <see cref="String.Empty" />, longer that 31 characters, contains ':' '\' '/' '?' '*' '[' or ']'.
        /// </remarks>
        /// <param name="name">New sheet name</param>
        /// <returns>True if name is valid.</returns>
        private static bool VerifyName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            if (name.Length > 31)
            {
                return false;
            }
            // A single IndexAny call checks all seven invalid characters at once.
            if (name.IndexOfAny(NAME_INVALID_CHAR_ARRAY) != -1)
            {
                return false;
            }
            return true;
        }
    }
}
