/*
 * Sets up a workbook's shared tables and saves it: fonts, number formats, XF cell-format records,
 * built-in styles, colors, shared strings and security. Clear rebuilds every table in a fixed
 * order, because XF records point into the font table and style records point into XF records.
 * Save runs PreExport, which checks the sheets against the limits of the chosen FileFormat,
 * resolves the XF records and, for .xls only, maps the workbook's colors onto a 56-entry palette;
 * then the exporter for that format writes the output. The XFTrans_ methods work on a clone of an
 * XF record with one property changed and return the index the XF table gives for it, so callers
 * must keep the returned index. Further helpers count images and line objects across sheets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using VELROVEX.ActiveReports.SpreadBuilder.OpenXmlConversion;
using GrapeCity.SpreadBuilder.Style;

namespace GrapeCity.SpreadBuilder
{
	public partial class Workbook
	{
		/// <summary>
		/// Gets or sets the number of pixels corresponding to a single character, in a column wide enough to fit 256 characters (Arial font).
		/// </summary>
		/// <value>The default value is 7.4.</value>
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Browsable(false)]
		public float PixelsPerChar { get; set; } = 7.4f;

		/// <summary>
		/// Creates a new workbook
		/// </summary>
		/// <remarks>
		/// Use DDSheets class to add more sheets to the workbook
		/// </remarks>
		public Workbook(Func<string, StringMeasurementParams, SizeF> measureString = null)
		{
			// Clear builds every table, including an empty DDSheets, so a new workbook starts in
			// the same state as one that has been reset.
			Clear();
			// always use compression
			UseCompression = true;
			// Stored only here: MeasureString has no setter, so the function passed in stays fixed
			// for the workbook's lifetime, and it may be null.
			MeasureString = measureString;
		}

		/// <summary>
		/// Resets the workbook, discarding all changes made to it after its creation.
		/// </summary>
		/// <remarks>
		/// Please note that PixelsPerChar and UseCompression properties are not affected by this method.
		/// </remarks>
		public void Clear()
		{
			// Sheets is null on the first call from the constructor, because m_sheets has not been
			// assigned yet; the check covers that case.
			if (Sheets != null)
			{
				for (int i = 0; i < Sheets.Count; i++)
				{
					Sheets.RemoveAt(i);
				}
			}

			// New collections replace the old ones rather than being emptied, so any reference a
			// caller still holds to an old table no longer affects this workbook.
			_borders = new StyleCollection<BorderStyle>();
			_fills = new StyleCollection<FillStyle>();

			m_fonts = new FontTable();
			m_formats = new FormatTable();
			m_builtInStyles = new BuiltInStyleTable();
			m_WriteDoubleStreamFileRec = false;
			m_customColors = new List<BiffColor>();
			m_paletteColors = new List<BiffColor>(56);
			// The XF table receives the workbook itself, which it can use to reach the font table
			// and the other tables built just before it.
			m_xfRecords = new XfRecordTable(this);
			m_sheets = new DDSheets(this);
			sharedStrings = new StringCodeTable();
			_security = new DDSecurity();
			// Emptied on every reset so that no entry keyed by an XFRecord outlives the tables
			// that were just replaced.
			r_dictionary = new Dictionary<XFRecord, int>();

			// must init font table first.
			// since XF recs will refport to fonts in font table
			m_fonts.Init();
			m_formats.Init();
			m_xfRecords.Init();
			// must init XF recs before builtin styles
			// Style recs will reference to XF recs
			m_builtInStyles.AddDefaults();
			// Black is the first custom color, so color index 0 resolves to black through GetColor
			// until more colors are added.
			m_customColors.Add(BiffColors.BIFFCOLOR_BLACK);
		}

		/// <summary>
		/// Adds two fills in order: a default PatternFill, then one with the Gray125 pattern.
		/// PreExport calls this for .xlsx output right after emptying the fills collection, so
		/// these two always take fill positions 0 and 1.
		/// </summary>
		void AddDefaultFills()
		{
			PatternFill fill1 = new PatternFill();
			_fills.AddItem(fill1);

			PatternFill fill2 = new PatternFill();
			fill2.PatternType = PatternType.Gray125;
			_fills.AddItem(fill2);
		}

	#region Properties
		/// <summary>
		/// Assigned only by Clear; the Sheets property below exposes it read-only.
		/// </summary>
		private DDSheets m_sheets;
		/// <summary>
		/// Gets the collection of DDSheet objects corresponding to the workbook sheets
		/// </summary>
		public DDSheets Sheets
		{
			get
			{
				return m_sheets;
			}
		}

		/// <summary>
		/// Gets a function that measures the size of a string under the currently loaded font. Used for auto-fitting columns.
		/// </summary>
		/// <value>The function.</value>
		[EditorBrowsable(EditorBrowsableState.Always), Browsable(false)]
		internal Func<string, StringMeasurementParams, SizeF> MeasureString { get; }

		string m_author;
		/// <summary>
		/// Gets or sets the workbook author property
		/// </summary>
		/// <value>Workbook author</value>
		[Obsolete("May be removed in a future version."), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public string Author
		{
			get
			{
				// Reading never yields null: an unset or null author comes back as an empty
				// string.
				return m_author ?? string.Empty;
			}
			set
			{
				m_author = value;
			}
		}

		/// <summary>
		/// Gets or sets which BIFF version (file format) is created
		/// </summary>
		/// <returns>BIFF version stored in BiffVersion object</returns>
		[Obsolete("This property has been deprecated. Please use FileFormat property instead."), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		internal BiffVersion FileVersion
		{
			get
			{
				return m_fileVersion;
			}
			set
			{
				// Only V8 changes anything; any other version is ignored, and FileFormat is forced
				// to Xls97Plus along with it.
				if (value == BiffVersion.V8)
				{
					_fileFormat = FileFormat.Xls97Plus;
					m_fileVersion = BiffVersion.V8;
				}
			}
		}

		FileFormat _fileFormat;
		/// <summary>
		/// Gets or sets the file format in which workbook is saved.
		/// </summary>
		public FileFormat FileFormat
		{
			get
			{
				return _fileFormat;
			}
			set
			{
				// Any value other than Xls97Plus is stored as Xlsx. The BIFF version is V8 in both
				// branches, so FileVersion reads V8 whatever format is set.
				if (value == FileFormat.Xls97Plus)
				{
					m_fileVersion = BiffVersion.V8;
					_fileFormat = FileFormat.Xls97Plus;
				}
				else
				{
					m_fileVersion = BiffVersion.V8;
					_fileFormat = FileFormat.Xlsx;
				}
			}
		}

		OpenXmlStandard _openXmlStandard;
		/// <summary>
		/// Gets or sets the OpenXml standard to be used when saving the file in XLSX file format
		/// </summary>
		public OpenXmlStandard OpenXmlStandard
		{
			get
			{
				return _openXmlStandard;
			}
			set
			{
				// Read only when the OpenXml exporter is first created, so a change made after the
				// first .xlsx save does not reach an exporter that already exists.
				_openXmlStandard = value;
			}
		}

		/// <summary>
		/// Gets or sets whether files are saved in compressed version. This property has no effect. SpreadBuilder always saves to compressed/zipped format
		/// </summary>
		/// <value>True</value>
		public bool UseCompression
		{
			// Set to true by the constructor. Clear leaves it alone, and nothing shown here reads
			// it back.
			get;
			set;
		}

		bool m_ProtectWorkBookStructure;
		/// <summary>
		/// Gets or sets the Protect workbook structure option
		/// </summary>
		public bool ProtectWorkBookStructure
		{
			get
			{
				return m_ProtectWorkBookStructure;
			}
			set
			{
				m_ProtectWorkBookStructure = value;
			}
		}

		bool m_ProtectWorkbookWindows;
		/// <summary>
		/// Gets or sets the Protect workbook windows option
		/// </summary>
		public bool ProtectWorkbookWindows
		{
			get
			{
				return m_ProtectWorkbookWindows;
			}
			set
			{
				m_ProtectWorkbookWindows = value;
			}
		}

		string _protectWorkbookPassword;
		/// <summary>
		/// Gets or sets the workbook password which is used when the structure or window options are protected.
		/// </summary>
		public string ProtectWorkbookPassword
		{
			get
			{
				// A null password reads as empty, so VerifyProtectWorkbookPasswordLength skips its
				// length check for a null value.
				if (_protectWorkbookPassword == null)
				{
					return string.Empty;
				}
				else
				{
					return _protectWorkbookPassword;
				}
			}
			set
			{
				_protectWorkbookPassword = value;
			}
		}

		/// <summary>
		/// Only stored and returned here; the value is set and read elsewhere through
		/// WorkBookGlobalsBOFOffset.
		/// </summary>
		long m_workBookGlobalsBOFOffset;
		internal long WorkBookGlobalsBOFOffset
		{
			get
			{
				return m_workBookGlobalsBOFOffset;
			}
			set
			{
				m_workBookGlobalsBOFOffset = value;
			}
		}

		internal StringCodeTable SharedStrings
		{
			get
			{
				return sharedStrings;
			}
		}

		DDSecurity _security;
		/// <summary>
		/// Gets the security information for the workbook
		/// </summary>
		public DDSecurity Security
		{
			get
			{
				return _security;
			}
		}

		#endregion
		#region Save methods
		/// <summary>
		/// Saves the workbook to provided stream.
		/// </summary>
		/// <param name="outputStream">The stream to save the workbook to.</param>
		public void Save(Stream outputStream)
		{
			// Both checks run before PreExport, so a null or read-only stream fails without any of
			// the workbook's state being recomputed.
			if (outputStream == null)
			{
				throw new ArgumentNullException("outputStream");
			}

			if (!outputStream.CanWrite)
			{
				throw new ArgumentException(Resources.NotWriteableStream);
			}

			// PreExport must run first: it sets the row and column limits, fills the unique XF
			// index list and builds the color translation table that the exporter reads.
			PreExport();
			// ExportHandler returns the OpenXml exporter when the format is Xlsx and the BIFF
			// exporter otherwise, creating each one lazily and reusing it on later saves.
			ExportHandler.Export(this, outputStream);
		}

		/// <summary>
		/// Saves the workbook to provided file path.
		/// </summary>
		/// <param name="filePath">The file path to save the workbook to.</param>
		public void Save(string filePath)
		{
			if (filePath == null)
			{
				throw new ArgumentNullException("filePath");
			}

			// The path gets only a null check here; the exporter handles all file access.
			PreExport();
			ExportHandler.Export(this, filePath);
		}
		#endregion
		#region Private methods

		void PreExport()
		{
			// A workbook with no sheets cannot be saved and throws NoDDSheetsException before any
			// state changes.
			if (Sheets.Count < 1)
			{
				throw new NoDDSheetsException();
			}

			// The limits depend on the format, so they are recomputed on every save; changing
			// FileFormat between saves changes what counts as out of range.
			_maxColumnCount = SpreadsheetHelper.GetMaxColumnCount(_fileFormat);
			_maxRowCount = SpreadsheetHelper.GetMaxRowCount(_fileFormat);

			VerifyPasswordLength();
			VerifyProtectWorkbookPasswordLength();

			// Default fills gets included on save irrespective supported or not in opened style sheet
			if (_fileFormat == FileFormat.Xlsx)
			{
				// Borders and fills are discarded only for .xlsx. ProcessXFRecords then runs
				// against empty borders and the two default fills added next.
				_borders = new StyleCollection<BorderStyle>();
				_fills = new StyleCollection<FillStyle>();

				AddDefaultFills();
			}

			// The array has one slot per current XF record; ProcessXFRecords fills it and the
			// exporter reads it back through UniqueXfIndexList.
			_uniqueXFIndexList = new ushort[m_xfRecords.XFRecordCount];
			try
			{
				m_xfRecords.ProcessXFRecords(_uniqueXFIndexList, _fileFormat);
			}
			catch (Exception ex)
			{
				// Any failure is wrapped in SpreadBuilderException with the original exception as
				// its inner exception, so callers see one exception type for this step.
				throw new SpreadBuilderException(Resources.ProcessingXFRecords, ex);
			}

			// Color translation table should not be processed for xlsx since we're outputting colors in their native format
			if (_fileFormat != FileFormat.Xlsx)
			{
				try
				{
					_colorTranslationTable = MakeColorTranslationTableComplex();
				}
				catch (Exception ex)
				{
					throw new SpreadBuilderException(Resources.MakingColorTranslationTable, ex);
				}
			}

			// Merged cells are fixed before VerifyWorksheets, so the size and anchor checks see
			// each sheet as it will be written.
			foreach (DDSheet sheet in m_sheets)
				sheet.FixMergedCells();

			VerifyWorksheets();
		}

		internal void VerifyPasswordLength()
		{
			// A null or empty document password is never length-checked. Any other password longer
			// than the format's maximum throws InvalidPasswordException, whose message names the
			// format and that maximum.
			if (!string.IsNullOrEmpty(_security.Password))
			{
				int maxPasswordLength = SpreadsheetHelper.GetMaxPasswordLength(_fileFormat);
				if (_security.Password.Length > maxPasswordLength)
				{
					string message = string.Format(Resources.InvalidDocPasswordLength, SpreadsheetHelper.FileFormatString(_fileFormat), maxPasswordLength.ToString());
					throw new InvalidPasswordException(message);
				}
			}
		}

		internal void VerifyProtectWorkbookPasswordLength()
		{
			// The workbook password is only checked when the structure or the windows are
			// protected; with neither option set, any length passes.
			if (!m_ProtectWorkBookStructure && !m_ProtectWorkbookWindows)
			{
				return;
			}

			if (string.IsNullOrEmpty(ProtectWorkbookPassword))
			{
				return;
			}

			int maxPasswordLength = SpreadsheetHelper.GetMaxPasswordLength(_fileFormat);
			if (ProtectWorkbookPassword.Length > maxPasswordLength)
			{
				string message = string.Format(Resources.InvalidProtectWorkbookPasswordLength, SpreadsheetHelper.FileFormatString(_fileFormat), maxPasswordLength.ToString());
				throw new InvalidPasswordException(message);
			}
		}

		private void VerifyWorksheets()
		{
			// Both page-break limits are read once for the chosen format and then applied to every
			// sheet in the loop.
			int maxHorizontalPageBreaksCount = SpreadsheetHelper.GetMaxHorizontalPageBreaksCount(_fileFormat);
			int maxVerticalPageBreaksCount = SpreadsheetHelper.GetMaxVerticalPageBreaksCount(_fileFormat);

			foreach (DDSheet sheet in m_sheets)
			{
				VerifyWorksheetImages(sheet.imagesList);
				VerifyWorksheetLines(sheet.m_linelist);

				if (sheet.PageBreaksHorizontal.Count > maxHorizontalPageBreaksCount)
				{
					throw new SpreadBuilderException(string.Format(Resources.TooManyPageBreaks, SpreadsheetHelper.FileFormatString(_fileFormat), maxHorizontalPageBreaksCount.ToString()));
				}

				if (sheet.PageBreaksVertical.Count > maxVerticalPageBreaksCount)
				{
					throw new SpreadBuilderException(string.Format(Resources.TooManyPageBreaks, SpreadsheetHelper.FileFormatString(_fileFormat), maxVerticalPageBreaksCount.ToString()));
				}

				// The sheet size is checked after its images, lines and page breaks, so an
				// oversized drawing object is reported before an oversized grid.
				VerifyWorksheetSize(sheet);
			}
		}

		private void VerifyWorksheetImages(IList<ImageObject> arrayList)
		{
			// A null or empty image list passes. Otherwise both column anchors must be below the
			// format's column limit and both row anchors below its row limit; the column check
			// runs first.
			if (arrayList == null || arrayList.Count == 0)
				return;

			int count = arrayList.Count;
			ObjectAnchor head;
			for (int i = 0; i < count; i++)
			{
				head = arrayList[i].head;

				if (head.colL >= _maxColumnCount || head.colR >= _maxColumnCount)
				{
					throw new ColumnCountOutOfRangeException(string.Format(Resources.ColumnCountOutOfRange, SpreadsheetHelper.FileFormatString(_fileFormat), _maxColumnCount.ToString()));
				}
				if (head.rwT >= _maxRowCount || head.rwB >= _maxRowCount)
				{
					throw new RowCountOutOfRangeException(string.Format(Resources.RowCountOutOfRange, SpreadsheetHelper.FileFormatString(_fileFormat), _maxRowCount.ToString()));
				}
			}
		}

		private void VerifyWorksheetLines(IList<LineObject> arrayList)
		{
			// Same anchor limits as for images, plus an order rule: colR must not be less than
			// colL and rwB must not be less than rwT, or a SpreadBuilderException about the
			// shape's width or height is thrown.
			if (arrayList == null || arrayList.Count == 0)
				return;

			int count = arrayList.Count;
			ObjectAnchor head;
			for (int i = 0; i < count; i++)
			{
				head = arrayList[i].head;

				if (head.colL >= _maxColumnCount || head.colR >= _maxColumnCount)
				{
					throw new ColumnCountOutOfRangeException(string.Format(Resources.ColumnCountOutOfRange, SpreadsheetHelper.FileFormatString(_fileFormat), _maxColumnCount.ToString()));
				}
				if (head.rwT >= _maxRowCount || head.rwB >= _maxRowCount)
				{
					throw new RowCountOutOfRangeException(string.Format(Resources.RowCountOutOfRange, SpreadsheetHelper.FileFormatString(_fileFormat), _maxRowCount.ToString()));
				}
				if (head.colR < head.colL)
				{
					throw new SpreadBuilderException(Resources.ShapesWidth);
				}
				if (head.rwB < head.rwT)
				{
					throw new SpreadBuilderException(Resources.ShapesHeight);
				}
			}
		}

		private void VerifyWorksheetSize(DDSheet sheet)
		{
			int totalCols = sheet.BiffRows.columnCount();

			// The comparison is >=, so a count equal to the limit already throws. For example,
			// with a limit of 256, a column count of 256 fails.
			if (totalCols >= _maxColumnCount)
			{
				throw new ColumnCountOutOfRangeException(string.Format(Resources.ColumnCountOutOfRange, SpreadsheetHelper.FileFormatString(_fileFormat), _maxColumnCount.ToString()));
			}
			int totalRows = sheet.BiffRows.rowCount();
			if (totalRows >= _maxRowCount)
			{
				throw new RowCountOutOfRangeException(string.Format(Resources.RowCountOutOfRange, SpreadsheetHelper.FileFormatString(_fileFormat), _maxRowCount.ToString()));
			}
		}

		/// <summary>
		/// Group IDs are numbered from 1, counting only sheets whose CountMSOObj is non-zero. For
		/// example, with sheets holding 0, 3 and 2 objects, the second sheet gets 1 and the third
		/// gets 2.
		/// </summary>
		internal int GetGroupIDFromSheetPtr(DDSheet psheet)
		{
			int i;
			int count = Sheets.Count;
			DDSheet sheet;
			int gid = 1;
			for (i = 0; i < count; i++)
			{
				sheet = Sheets[i];
				if (sheet.CountMSOObj() != 0)
				{
					if (sheet == psheet)
						return gid;
					gid++;
				}
			}
			// return 1 if not found
			return 1;
		}

		/// <summary>
		/// Counts every image on every sheet whose CRC equals the one given, so an image used
		/// several times across the workbook is counted once per use.
		/// </summary>
		internal uint GetRefCount(byte[] crc)
		{
			uint refCount = 0;
			foreach (DDSheet sheet in Sheets)
			{
				foreach (ImageObject objSrec in sheet.imagesList)
				{
					if (CrcMapper.AreEqual(objSrec.GetCRC(), crc))
					{
						refCount++;
					}
				}

			}
			return refCount;
		}

		/// <summary>
		/// cmeta is an index over all images on all sheets in order, and the method walks the
		/// sheets subtracting each sheet's image count. For example, with 2, 0 and 3 images and
		/// cmeta 3, the first sheet leaves 1 and the third sheet returns its image at index 1.
		/// </summary>
		internal ImageObject GetOBJImageAt(int cmeta)
		{
			int sheetCount = Sheets.Count;
			int i;
			DDSheet sheet;
			for (i = 0; i < sheetCount; i++)
			{
				sheet = Sheets[i];
				int metaCount = sheet.imagesList.Count;
				if (metaCount != 0)
				{
					if (cmeta >= metaCount)
					{
						cmeta -= metaCount;
					}
					else
					{
						return sheet.imagesList[cmeta];
					}
				}
			}
			// An index at or beyond the total number of images returns null.
			return null;
		}

		/// <summary>
		/// Counts sheets that hold at least one drawing object as reported by CountMSOObj, images
		/// and lines together going by the method's name.
		/// </summary>
		internal int GetCountofSheetswithOBJ_metasorOBJ_lines()
		{
			int count = Sheets.Count;
			int nsheets = 0;
			int i;
			DDSheet sheet;
			for (i = 0; i < count; i++)
			{
				sheet = Sheets[i];
				if (0 < sheet.CountMSOObj())
				{
					nsheets++;
				}
			}
			return nsheets;
		}

		/// <summary>
		/// Sums CountMSOObj over all sheets, whereas GetSheetsmetaCount below sums only the image
		/// lists.
		/// </summary>
		internal int GetSheetslinemetaCount()
		{
			int count = Sheets.Count;
			int num = 0;
			int i;
			DDSheet sheet;
			for (i = 0; i < count; i++)
			{
				sheet = Sheets[i];
				num += sheet.CountMSOObj();
			}
			return num;
		}

		internal int GetSheetsmetaCount()
		{
			int count = Sheets.Count;
			int num = 0;
			int i;
			DDSheet sheet;
			for (i = 0; i < count; i++)
			{
				sheet = Sheets[i];
				num += sheet.imagesList.Count;
			}
			return num;
		}

		/// <summary>
		/// Returns the CountMSOObj of the last sheet that has any drawing objects; if no sheet has
		/// one, it returns -1.
		/// </summary>
		internal int getNumberofOBJ_metasandOBJ_linesOnLastSheetWithOBJ_metasandOBJ_lines()
		{
			int count = Sheets.Count;
			int sheetCount = -1;
			int i;
			DDSheet sheet;
			for (i = 0; i < count; i++)
			{
				sheet = Sheets[i];
				int num = sheet.CountMSOObj();
				if (num != 0)
				{
					sheetCount = num;
				}
			}
			return sheetCount;
		}

		/// <summary>
		/// dgid is a 1-based position among sheets that have drawing objects, and the result is
		/// that sheet's object count. For example, with counts 0, 4 and 1, dgid 2 returns 1. A dgid
		/// past the last such sheet returns 2.
		/// </summary>
		internal int GetChildSpidFromGroupSpid(int dgid)
		{
			int sheetCount = Sheets.Count;
			int i;
			DDSheet sheet;
			for (i = 0; i < sheetCount; i++)
			{
				sheet = Sheets[i];
				int temp = sheet.CountMSOObj();
				if (temp != 0)
				{
					dgid--;
					if (dgid == 0)
					{
						return temp;
					}
				}
			}
			return 2;
		}
		#endregion
		#region Colors and Styles support

		internal BiffColor GetColor(ushort colorIndex)
		{
			// An index beyond the custom color list falls back to black instead of throwing.
			if (colorIndex >= m_customColors.Count)
			{
				return BiffColors.BIFFCOLOR_BLACK;
			}
			return m_customColors[colorIndex];
		}

		internal ushort[] ColorTranslationTable
		{
			get
			{
				return _colorTranslationTable;
			}
		}

		internal ushort[] UniqueXfIndexList
		{
			get
			{
				return _uniqueXFIndexList;
			}
		}

		ushort[] MakeColorTranslationTableSimple()
		{
			// Builds the palette straight from the first custom colors, capped at 119, and pads it
			// from the default BIFF8 palette up to 56 entries. The table it returns maps each
			// index to itself.
			m_paletteColors.Clear();
			int count;
			if (56 > m_customColors.Count)
				count = 56;
			else
				count = m_customColors.Count;

			ushort[] A = new ushort[count];

			int cc;
			if (m_customColors.Count < 119)
				cc = m_customColors.Count;
			else
				cc = 119;

			for (int i = 0; i < cc; i++)
			{
				m_paletteColors.Add(m_customColors[i]);
			}

			if (count <= 119)
			{
				for (ushort i = 0; i < A.Length; i++)
					A[i] = i;
			}
			else
			{
				for (ushort i = 0; i < A.Length; i++)
				{
					if (i <= 119)
						A[i] = i;
					else
						A[i] = 0x00;
				}
			}

			if (m_paletteColors.Count < 56)
			{
				for (int i = m_paletteColors.Count; i < 56; i++)
				{
					m_paletteColors.Add(BiffColors.biff8ColorPalette[i]);
				}
			}

			return A;
		}

		/// <summary>
		/// Builds the .xls color translation table: entry j gives the palette slot for custom color
		/// j. The table has max(56, number of custom colors) entries, and m_paletteColors is
		/// rebuilt as the palette the exporter writes. It has two strategies, chosen by
		/// UseDefaultPalette.
		/// </summary>
		ushort[] MakeColorTranslationTableComplex()
		{
			int myPaletteSize;
			int mappedColorTableSize;
			if (56 > m_customColors.Count)
				mappedColorTableSize = 56;
			else
				mappedColorTableSize = m_customColors.Count;

			ushort[] A = new ushort[mappedColorTableSize];

			m_paletteColors.Clear();

			// Every workbook color is mapped to an index of the 56-entry Excel palette.
			//
			// ABBREVIATIONS:
			// --------------
			// myPaletteSize - palette size = number of default ink records.
			// mappedColorTableSize - number of color in Excel workbook
			if (_useDefaultPalette)
			{
				// Use the default color palette
				for (int i = 0; i < BiffColors.biff8ColorPalette.Length; i++)
				{
					// With the default palette, the palette is the BIFF8 table as it stands, and
					// only the mapping needs computing.
					m_paletteColors.Add(BiffColors.biff8ColorPalette[i]);
				}

				{
				// Map every workbook color to the nearest palette color
				int nearestRGBIndex = 0;
				double rgb1, rgb2, rgb3;
				rgb1 = 0;
				rgb2 = 0;
				rgb3 = 0;
				for (int j = 0; j < m_customColors.Count; j++)
				{
					double checkingColor;

					double difference;
					difference = double.MaxValue;

					// Convert the custom color to Lab
					BiffColor workbookColor;
					workbookColor = m_customColors[j];
					// Each custom color is converted once to Lab and compared with every palette
					// entry by ColorDifference; the smallest difference wins.
					BiffColors.GetLabFromRGB(workbookColor, ref rgb1, ref rgb2, ref rgb3);

					// Loop through the BIFF 8 Color Palette
					for (int i = 0; i < m_paletteColors.Count; i++)
					{
						BiffColor paletteColor;
						paletteColor = ((BiffColor)m_paletteColors[i]);

						checkingColor = BiffColors.ColorDifference(rgb1, rgb2, rgb3, paletteColor);
						// An exact match ends the search early. Otherwise the first entry with the
						// smallest difference is kept, because the comparison is strict.
						if (checkingColor == 0)
						{
							nearestRGBIndex = i;
							break;
						}
						else
							{
								if (checkingColor < difference)
								{
									difference = checkingColor;
									nearestRGBIndex = i;
								}
							}
						}
						// Entries past the number of custom colors stay 0 when the table is padded
						// to 56 entries.
						A[j] = (ushort)nearestRGBIndex;
					}
					return A;
				}
			}
			else
			{
			// Otherwise the custom colors themselves become the palette, reduced to at most 56
			// entries.
			myPaletteSize = 56;

			int workbookSize = m_customColors.Count;

			// Without workbook colors start from the default palette
			if (workbookSize == 0)
			{
				// With no custom colors, the 56 default colors are added to m_customColors as the
				// starting set. This changes the workbook's color list, not just the palette.
				for (int i = 0; i < 56; i++)
				{
					m_customColors.Add(BiffColors.biff8ColorPalette[i]);
				}
				workbookSize = m_customColors.Count;
			}

			ColorSortEntry[] currentHueTable;
			currentHueTable = new ColorSortEntry[workbookSize];

			// Build Hue reference color table.
			byte hue;
			byte var;
			byte sat;
			hue = 0;
			var = 0;
			sat = 0;

			for (int i = 0; i < workbookSize; i++)
			{
				// Each entry starts with bias 1. Merging raises the bias, so a color that has
				// already absorbed others becomes costlier to merge again.
				currentHueTable[i].bias = 1;

				// Get Hue-Lightness-Saturation from RGB
				BiffColors.GetHLSFromRGB(m_customColors[i], ref hue, ref var, ref sat);

				currentHueTable[i].hue = hue;
				currentHueTable[i].sat = sat;
				currentHueTable[i].var = var;
			}

			// Sort the table
			int cnt;
			cnt = workbookSize;
			bool sorted;
			sorted = false;

			do
			{
				int nextCnt;
				// A comb sort by hue: the gap shrinks by a factor of 8/11 each pass and never
				// drops below 1. For 70 colors the gaps are 50, 36, 26, 18, 13, 9, 6, 4, 2, 1. The
				// loop ends only after a pass with gap 1 makes no swap.
				nextCnt = (8 * cnt) / 11;

				if (nextCnt == 0)
					cnt = 1;
				else
					cnt = nextCnt;

				sorted = true;

				int w = 0;
				int next = cnt;

				while (w < (workbookSize - cnt))
				{
					if (currentHueTable[w].hue > currentHueTable[next].hue)
					{
						ColorSortEntry temp;
						temp = currentHueTable[next];
						currentHueTable[next] = currentHueTable[w];
						currentHueTable[w] = temp;
						sorted = false;
					}
					w++;
					next++;
				}
			}
			while (!sorted || cnt != 1);

			// Shrink the color count down to fit the available Excel colors
			int numColors;
			numColors = workbookSize;
			int difference;
			difference = 0;

			int colIdx1;
			int bestIdx1 = 0;

			int newCnt;
			int bestIdx = 0;
			int colIdx2;
			int bestIdx2 = 0;

			int distance;

			// Each pass merges the closest pair of hue-sorted neighbours until no more than 56
			// entries remain.
			while (numColors > myPaletteSize)
			{
				difference = int.MaxValue;

				// Find the "most similar" points to the palette entry
				colIdx1 = 0;
				while (colIdx1 < (numColors - 2))
				{
					// Distance weighs hue by 8, lightness by 4 and saturation by 1, then adds the
					// product of the two biases. For example, differences of 3, 2 and 5 with
					// biases 1 and 1 give 24 + 8 + 5 + 1 = 38.
					distance = ((Math.Abs(currentHueTable[colIdx1].hue - currentHueTable[(colIdx1 + 1)].hue) << 3) +
									 (Math.Abs(currentHueTable[colIdx1].var - currentHueTable[(colIdx1 + 1)].var) << 2) +
									  Math.Abs(currentHueTable[colIdx1].sat - currentHueTable[(colIdx1 + 1)].sat) +
									 (currentHueTable[colIdx1].bias * currentHueTable[(colIdx1 + 1)].bias));
					if (difference > distance)
					{
						difference = distance;
						bestIdx = colIdx1;
						bestIdx1 = colIdx1 + 1;
					}

					// Entries two positions apart are compared too, so a pair split by one
					// outlying hue can still be chosen.
					distance = ((Math.Abs(currentHueTable[colIdx1].hue - currentHueTable[(colIdx1 + 2)].hue) << 3) +
									 (Math.Abs(currentHueTable[colIdx1].var - currentHueTable[(colIdx1 + 2)].var) << 2) +
									  Math.Abs(currentHueTable[colIdx1].sat - currentHueTable[(colIdx1 + 2)].sat) +
									 (currentHueTable[colIdx1].bias * currentHueTable[(colIdx1 + 2)].bias));
					if (difference > distance)
					{
						difference = distance;
						bestIdx = colIdx1;
						bestIdx1 = colIdx1 + 2;
					}
					colIdx1++;
				}

				// The loop stops before the last adjacent pair, so that pair is checked separately
				// here.
				colIdx1--;
				distance = ((Math.Abs(currentHueTable[colIdx1 + 2].hue - currentHueTable[(colIdx1 + 1)].hue) << 3) +
								 (Math.Abs(currentHueTable[colIdx1 + 2].var - currentHueTable[(colIdx1 + 1)].var) << 2) +
								  Math.Abs(currentHueTable[colIdx1 + 2].sat - currentHueTable[(colIdx1 + 1)].sat) +
								 (currentHueTable[colIdx1 + 2].bias * currentHueTable[(colIdx1 + 1)].bias));
				if (difference > distance)
				{
					difference = distance;
					bestIdx = colIdx1 + 1;
					bestIdx1 = colIdx1 + 2;
				}

				// Reduce the size of the list by one
				if (currentHueTable[bestIdx].bias >= currentHueTable[(int)(bestIdx1)].bias)
				{
					colIdx2 = bestIdx1;
					while (colIdx2 < (numColors - 2))
					{
						currentHueTable[(int)(colIdx2++)] = currentHueTable[(colIdx2 + 1)];
					}
					numColors--;
					currentHueTable[bestIdx].bias += 25;
				}
				else
				{
					newCnt = bestIdx;
					while (newCnt < (numColors - 1))
					{
						currentHueTable[(int)(newCnt++)] = currentHueTable[(newCnt + 1)];
					}
					numColors--;
					currentHueTable[bestIdx].bias += 25;
				}
			}

			// Begin Mapping
			// final color cap is 56
			int finalCap;
			// Only the first finalCap reduced entries serve as palette slots: the number of custom
			// colors if it is under 56, otherwise 56.
			if (workbookSize < myPaletteSize)
				finalCap = workbookSize;
			else
				finalCap = myPaletteSize;

			colIdx1 = 0;
			while (colIdx1 < workbookSize)
			{
				difference = int.MaxValue;
				BiffColor pcolor = m_customColors[colIdx1];
				// Each original custom color is matched to the closest reduced entry by the same
				// weighted distance, without the bias term. On a tie, the lower slot wins.
				BiffColors.GetHLSFromRGB(pcolor, ref hue, ref var, ref sat);

				colIdx2 = 0;
				while (colIdx2 < finalCap)
				{
					distance = ((Math.Abs(hue - currentHueTable[colIdx2].hue) << 3) +
									 (Math.Abs(var - currentHueTable[colIdx2].var) << 2) +
									  Math.Abs(sat - currentHueTable[colIdx2].sat));

					if (distance < difference)
					{
						bestIdx2 = colIdx2;
						difference = distance;
					}
					colIdx2++;
				}
				A[colIdx1] = (ushort)bestIdx2;
				colIdx1++;
			}
			if (colIdx1 == 0)
				A[0] = 0;

			// Map the currentHueTable values into the m_paletteColors collection
			colIdx1 = 0;
			// For each slot, the first custom color mapped to it becomes that palette entry.
			while (colIdx1 < finalCap)
			{
				colIdx2 = 0;
				while (colIdx2 < workbookSize)
				{
					if (A[(int)(colIdx2)] == colIdx1)
					{
						m_paletteColors.Add(m_customColors[colIdx2]);
						break;
					}
					colIdx2++;
				}
				colIdx1++;
			}

			// Pad m_paletteColors if necessary
			colIdx1 = m_paletteColors.Count;
			// The palette is then padded from the default BIFF8 palette, taking the default color
			// at each missing position, until it has 56 entries.
			while (colIdx1 < myPaletteSize)
			{
				m_paletteColors.Add(BiffColors.biff8ColorPalette[(int)(colIdx1)]);
				colIdx1++;
			}

			// All done
			return A;
			}
		}

		internal XfRecordTable XFRecords
		{
			get
			{
				return m_xfRecords;
			}
		}

		internal StyleCollection<BorderStyle> Borders
		{
			get
			{
				// Lazily recreated if null, so the getter never returns null even when read before
				// Clear or PreExport has assigned the field.
				if (_borders == null)
				{
					_borders = new StyleCollection<BorderStyle>();
				}
				return _borders;
			}
		}

		internal StyleCollection<FillStyle> Fills
		{
			get
			{
				if (_fills == null)
				{
					_fills = new StyleCollection<FillStyle>();
				}
				return _fills;
			}
		}

		/// <summary>
		/// Sets the horizontal alignment, vertical alignment or text rotation of the format at
		/// baseXF and returns the index of the resulting XF record. The table at baseXF is never
		/// edited: if the value already matches, baseXF itself is returned.
		/// </summary>
		internal ushort XFTrans_SetProperty(ushort baseXF, XFPropID propid, short val)
		{
			XFRecord baseRecord = m_xfRecords.GetXFRecord(baseXF);
			XFRecord bestfitRecord = baseRecord.Clone();
			XFRecord localRecord = baseRecord.Clone();

			// map out what our base XF is as an index (might be default)...
			XfRecordTable observer = m_xfRecords;
			int observerRecordId;
			// 0xFFF means the record has no parent format, so record 0 is used as the reference
			// for inherited values.
			if (baseRecord.xformatRecordId != 0xFFF)
			{
				observerRecordId = baseRecord.xformatRecordId;
			}
			else
			{
				observerRecordId = 0x00000000;
			}
			XFRecord observerRecord = observer.GetXFRecord(observerRecordId);

			// The font counts as the record's own only when it differs from the parent's font.
			if (localRecord.xfIndexFont == observerRecord.xfIndexFont)
			{
				localRecord.fontInXFRecord = false;
			}
			else
			{
				localRecord.fontInXFRecord = true;
			}

			localRecord.xfUsesAttr = false;

			// For property ids up to 2 on a record without its own alignment settings, all
			// alignment and rotation fields are copied from the parent. The comparison below then
			// runs against the parent's values.
			if (((((int)propid <= 2)) && (bestfitRecord.xfSubProperties == false)))
			{
				// We're going to fault in default value from our base record, but we gotta
				// defend against garbage in XF records, and drag visual ones with us where possible.
				XfRecordTable observer2 = m_xfRecords;
				int observerRecordId2;
				if (baseRecord.xformatRecordId != 0xFFF)
				{
					observerRecordId2 = baseRecord.xformatRecordId;
				}
				else
				{
					observerRecordId2 = 0x00000000;
				}
				bestfitRecord = observer2.GetXFRecord(observerRecordId2);

				localRecord.xfvAlign = bestfitRecord.xfvAlign;
				localRecord.xfhAlign = bestfitRecord.xfhAlign;
				localRecord.xfAtrWrapText = bestfitRecord.xfAtrWrapText;
				localRecord.xfIndent = bestfitRecord.xfIndent;
				localRecord.xfJustifyLast = bestfitRecord.xfJustifyLast;
				localRecord.xfReadingOrder = bestfitRecord.xfReadingOrder;
				localRecord.xfAtrShrinkToFit = bestfitRecord.xfAtrShrinkToFit;
				localRecord.rotation = bestfitRecord.rotation;
			}

			switch (propid)
			{
				case XFPropID.ALIGNMENT:
					if (((ushort)bestfitRecord.xfhAlign == (ushort)val))
					{
						// No change is needed, so the existing index is returned and no new XF
						// record is requested.
						return baseXF;
					}
					break;
				case XFPropID.VERTALIGNMENT:
					if (((ushort)bestfitRecord.xfvAlign == (ushort)val))
					{
						return baseXF;
					}
					break;
				case XFPropID.TEXTROTATION:
					if ((bestfitRecord.rotation == val))
					{
						return baseXF;
					}
					break;
			}

			switch (propid)
			{
				case XFPropID.ALIGNMENT:
					// Setting xfSubProperties marks the alignment block as the record's own, so a
					// later call on the new index compares against the record itself, not its
					// parent.
					localRecord.xfSubProperties = true;
					localRecord.xfhAlign = (XFRecord8_hAlignments)(ushort)val;
					break;
				case XFPropID.VERTALIGNMENT:
					localRecord.xfSubProperties = true;
					localRecord.xfvAlign = (XFRecord8_vAlignments)(ushort)val;
					break;
				case XFPropID.TEXTROTATION:
					localRecord.xfSubProperties = true;
					localRecord.rotation = (ushort)val;
					break;
			}

			// acceptXform decides which index the modified record ends up at; callers must replace
			// their stored index with this value.
			return m_xfRecords.acceptXform(localRecord);
		}

		internal short XF_GetProperty(ushort xfIndex, XFPropID propid)
		{
			XFRecord baseRecord = XFRecords.GetXFRecord(xfIndex);
			switch (propid)
			{
				case XFPropID.ALIGNMENT:
					return (short)baseRecord.xfhAlign;
				case XFPropID.VERTALIGNMENT:
					return (short)baseRecord.xfvAlign;
				case XFPropID.TEXTROTATION:
					return (short)baseRecord.rotation;
				default:
					// Only the three properties that XFTrans_SetProperty supports can be read; any
					// other id throws ArgumentOutOfRangeException.
					throw new ArgumentOutOfRangeException("XFPropID", propid, Resources.BadArgument);
			}
		}

		/// <summary>
		/// Linear search by color value. A color not yet present is appended, so each distinct
		/// color gets one stable index equal to its position in the list.
		/// </summary>
		internal ushort GetColorIndexFromColor(BiffColor color)
		{
			for (int i = 0; i < m_customColors.Count; i++)
			{
				if (((BiffColor)m_customColors[i]) == color)
				{
					return (ushort)i;
				}
			}

			m_customColors.Add(color);
			return (ushort)(m_customColors.Count - 1);
		}

		internal ushort GetColorIndexFromColor7Bit(BiffColor color)
		{
			for (int i = 0; i < m_customColors.Count; i++)
			{
				if (((BiffColor)m_customColors[i]) == color)
				{
					return (ushort)i;
				}
			}

			// Keeps indices within 7 bits: once more than 127 colors exist, an unknown color is
			// not added but mapped to the closest of the first 128 entries.
			if (m_customColors.Count > 127)
			{
				// maximal right palette index
				byte u, uu, uuu;
				u = 0;
				uu = 0;
				uuu = 0;
				byte _u, _uu, _uuu;
				_u = 0;
				_uu = 0;
				_uuu = 0;
				int ind;
				int min = int.MaxValue;

				int min_ind = 0;

				// obtain hls from custom color
				BiffColors.GetHLSFromRGB(color, ref _u, ref _uu, ref _uuu);
				for (int i = 0; i < 128; i++)
				{
					// obtain hls from palette 
					BiffColors.GetHLSFromRGB(((BiffColor)m_customColors[i]), ref u, ref uu, ref uuu);

					// Hue differences weigh 400, lightness 20 and saturation 1, so hue dominates
					// the choice. For example, a hue gap of 1 (400) outweighs a lightness gap of
					// 19 (380).
					ind =
						400 * (Math.Abs(u - _u)) +
					    20 * (Math.Abs(uu - _uu)) +
					    (Math.Abs(uuu - _uuu));

					if (ind < min)
					{
						min_ind = i;
						min = ind;
					}
				}

				return (ushort)(min_ind);
			}

			m_customColors.Add(color);
			return (ushort)(m_customColors.Count - 1);
		}

		internal ushort XFTrans_SetFillForeColor(ushort baseXF, Color color)
		{
			XFRecord baseRecord = XFRecords.GetXFRecord(baseXF);
			// The index is looked up before the transparency test, so even a transparent or empty
			// color is added to the custom color list when it is new.
			ushort index = GetColorIndexFromColor7Bit((BiffColor)color);

			//map out what the base xf is as an index (might be default)...
			ushort fontIndex;
			if (!baseRecord.xformatRecordId.Equals((ushort)0xFFF))
			{
				fontIndex = (ushort)baseRecord.xformatRecordId;
			}
			else
			{
				fontIndex = (ushort)0x00000;
			}

			XfRecordTable observer = XFRecords;
			XFRecord observerRecord = observer.GetXFRecord(fontIndex);

			XFRecord newRecord = baseRecord.Clone();
			// The new record is detached from any parent format and carries its own font flag,
			// worked out against the base record's parent as in XFTrans_SetProperty.
			newRecord.xformatRecordId = (ushort)(0x00000);
			newRecord.xfUsesAttr = false;

			// compare bit-wise
			if (newRecord.xfIndexFont.Equals(observerRecord.xfIndexFont))
			{
				newRecord.fontInXFRecord = false;
			}
			else
			{
				newRecord.fontInXFRecord = true;
			}

			newRecord.xfUsesFill = true;

			// I honestly don't know what TRANSPARENT gets sent as
			// but we're gonna treat it as such if its what we get.
			if (Color.Transparent.Equals(color) || color.IsEmpty)
			{
				// these settings here mean 'no-fill'
				newRecord.xfFillPattern = 0x00000;
			}
			else
			{
				newRecord.xfFillColorIndex = index;
				// Pattern 1 with the chosen color index is used for every color other than
				// transparent or empty; the background color is reset to index 0 and both
				// default-color flags are cleared.
				newRecord.xfFillPattern = 0x00001;
			}

			newRecord.xfBackgroundColor = 0x00000;
			newRecord.xfPatternColorDefault = false;
			newRecord.xfBackgroundColorDefault = false;

			XFRecords.PutXF(newRecord);

			// The record is put into the XF table first, and acceptXform then supplies the index
			// that is returned.
			return XFRecords.acceptXform(newRecord);
		}

		internal Color XF_GetFillColor(ushort xfIndex)
		{
			XFRecord baseRecord = XFRecords.GetXFRecord(xfIndex);

			// Pattern 0 means no fill and reads back as Color.Empty, which matches how
			// XFTrans_SetFillForeColor stores a transparent or empty color.
			if (baseRecord.xfFillPattern == (ushort)(0x00000))
			{
				return Color.Empty;
			}

			ushort colorIndex = baseRecord.xfFillColorIndex;

			// The default-background flag takes precedence over the stored index and reads as
			// white.
			if (baseRecord.xfBackgroundColorDefault == true)
			{
				return (Color)BiffColors.BIFFCOLOR_WHITE;
			}
			else
			{
				return (Color)GetColor(colorIndex);
			}
		}

		internal ushort XFTrans_SetTextColor(ushort baseXF, BiffColor color)
		{
			XFRecord baseRecord = XFRecords.GetXFRecord(baseXF);
			ushort index, workingFontIndex;

			// font index in baseRecord might be 0x0000, indicating that we
			// should consult our default value for some properties.

			workingFontIndex = XFTrans_GetFontIndexByXFIndex(baseXF);
			index = GetColorIndexFromColor(color);

			// The font table returns the index of a font with the new color. If that is the font
			// already in use, the format does not change and baseXF is returned.
			ushort newFontIndex = m_fonts.SetFontColor(workingFontIndex, index);

			if (newFontIndex == workingFontIndex)
			{
				return baseXF;
			}

			// Otherwise a detached copy with its own font, marked as not auto-colored, is accepted
			// as a new format.
			XFRecord bestFitTemplate = baseRecord.Clone();

			bestFitTemplate.xformatRecordId = (ushort)0x00000;
			bestFitTemplate.xfUsesAttr = false;
			bestFitTemplate.fontInXFRecord = true;

			bestFitTemplate.xfIndexFont = newFontIndex;
			bestFitTemplate.xfFontIsAutoColored = false;

			return XFRecords.acceptXform(bestFitTemplate);
		}

		internal Color XF_GetTextColor(ushort xfIndex)
		{
			ushort fontIndex = XFTrans_GetFontIndexByXFIndex(xfIndex);
			ushort colorIndex = m_fonts.GetFontColorIndex(fontIndex);

			XFRecord bestFitTemplate = XFRecords.GetXFRecord(xfIndex);
			// An auto-colored font reads as black whatever color index its font holds.
			if (bestFitTemplate.xfFontIsAutoColored.Equals(true))
			{
				return (Color)BiffColors.BIFFCOLOR_BLACK;
			}
			else
			{
				return (Color)GetColor(colorIndex);
			}
		}

		/// <summary>
		/// Resolves the font that actually applies: the record's own font when fontInXFRecord is
		/// set, otherwise the font of its parent record, or of record 0 when the parent is 0xFFF.
		/// </summary>
		internal ushort XFTrans_GetFontIndexByXFIndex(ushort baseXF)
		{
			XFRecord baseRecord = XFRecords.GetXFRecord(baseXF);

			if (baseRecord.fontInXFRecord.Equals(false))
			{
				XfRecordTable observer = XFRecords;
				int observerRecordID;
				if (!baseRecord.xformatRecordId.Equals((ushort)0xFFF))
				{
					observerRecordID = baseRecord.xformatRecordId;
				}
				else
				{
					observerRecordID = 0x00000000;
				}
				XFRecord observerRecord = observer.GetXFRecord(observerRecordID);

				return observerRecord.xfIndexFont;
			}
			else
			{
				return baseRecord.xfIndexFont;
			}
		}

		internal ushort XFTrans_SetFontName(ushort baseXF, String val)
		{
			XFRecord baseRecord = XFRecords.GetXFRecord(baseXF);
			ushort ind = XFTrans_GetFontIndexByXFIndex(baseXF);
			// SetFontName returns the index of a font matching the current one with the new name,
			// and the new format points at that font.
			ind = m_fonts.SetFontName(ind, val);

			XFRecord bestfitRecord = baseRecord.Clone();

			bestfitRecord.xformatRecordId = (ushort)0x00000;
			bestfitRecord.xfUsesAttr = false;
			bestfitRecord.fontInXFRecord = true;

			bestfitRecord.xfIndexFont = ind;

			return XFRecords.acceptXform(bestfitRecord);
		}

		internal String XF_GetFontName(ushort baseXF)
		{
			ushort fontInd;
			XFRecord xfrecord = XFRecords.GetXFRecord(baseXF);

			fontInd = XFTrans_GetFontIndexByXFIndex(baseXF);

			return m_fonts.GetFontName(fontInd);
		}

		/// <summary>
		/// Like the other font setters: resolve the effective font, ask the font table for the
		/// index of the changed font, then let XF_MapFontXF build the format that uses it.
		/// </summary>
		internal ushort XFTrans_SetFontBold(ushort baseXF, bool flag)
		{
			ushort findex = XFTrans_GetFontIndexByXFIndex(baseXF);
			XFRecord baseRecord = XFRecords.GetXFRecord(baseXF);

			findex = m_fonts.SetFontBoldweight(findex, flag);

			return XF_MapFontXF(baseRecord, findex);
		}

		/// <summary>
		/// Clones the previous record, detaches it from its parent and makes it carry newFontIndex
		/// as its own font. No check against the current font is made here, so acceptXform is
		/// always called.
		/// </summary>
		internal ushort XF_MapFontXF(XFRecord prevXF, ushort newFontIndex)
		{
			XFRecord bestFitTemplate = prevXF.Clone();

			bestFitTemplate.xformatRecordId = (ushort)0x00000;
			bestFitTemplate.xfUsesAttr = false;
			bestFitTemplate.fontInXFRecord = true;
			bestFitTemplate.xfIndexFont = newFontIndex;

			return XFRecords.acceptXform(bestFitTemplate);
		}

		internal bool XF_GetFontBold(ushort baseXF)
		{
			ushort finx = XFTrans_GetFontIndexByXFIndex(baseXF);

			return m_fonts.GetFontBoldweight(finx);
		}

		internal ushort XFTrans_SetFontItalic(ushort baseXF, bool flag)
		{
			ushort findex;
			XFRecord baseRecord = XFRecords.GetXFRecord(baseXF);
			findex = XFTrans_GetFontIndexByXFIndex(baseXF);

			findex = m_fonts.SetFontItalic(findex, flag);

			return XF_MapFontXF(baseRecord, findex);
		}

		internal bool XF_GetFontItalic(ushort baseXF)
		{
			ushort finx = XFTrans_GetFontIndexByXFIndex(baseXF);
			XFRecord baseRecord = XFRecords.GetXFRecord(baseXF);

			return m_fonts.GetFontItalic(finx);
		}

		internal ushort XFTrans_SetFontSize(ushort baseXF, double val)
		{
			XFRecord baseRecord = XFRecords.GetXFRecord(baseXF);
			ushort findex = XFTrans_GetFontIndexByXFIndex(baseXF);

			// The size is passed as a double. SetFontHeight decides how it is stored, and
			// XF_GetFontSize reads the value back through GetFontHeight.
			findex = m_fonts.SetFontHeight(findex, val);

			return XF_MapFontXF(baseRecord, findex);
		}

		internal double XF_GetFontSize(ushort baseXF)
		{
			ushort finx = XFTrans_GetFontIndexByXFIndex(baseXF);

			return m_fonts.GetFontHeight(finx);
		}

		internal ushort XFTrans_SetFontUnderlineStyle(ushort baseXF, FontUnderlineStyles style)
		{
			ushort findex;
			XFRecord baseRecord = XFRecords.GetXFRecord(baseXF);
			findex = XFTrans_GetFontIndexByXFIndex(baseXF);

			findex = m_fonts.SetFontUnderlineStyle(findex, style);

			return XF_MapFontXF(baseRecord, findex);
		}

		internal FontUnderlineStyles XF_GetFontUnderlineStyle(ushort baseXF)
		{
			ushort fontInd = XFTrans_GetFontIndexByXFIndex(baseXF);
			XFRecord baseRecord = XFRecords.GetXFRecord(baseXF);

			return m_fonts.GetUnderlineStyle(fontInd);
		}

		internal ushort XFTrans_SetFontStrikeOut(ushort baseXF, bool flag)
		{
			ushort findex;
			XFRecord baseRecord = XFRecords.GetXFRecord(baseXF);
			findex = XFTrans_GetFontIndexByXFIndex(baseXF);

			findex = m_fonts.SetFontStrikeout(findex, flag);

			return XF_MapFontXF(baseRecord, findex);
		}

		internal bool XF_GetFontStrikeOut(ushort baseXF)
		{
			ushort findex = XFTrans_GetFontIndexByXFIndex(baseXF);
			XFRecord baseRecord = XFRecords.GetXFRecord(baseXF);

			return m_fonts.GetFontStrikeOut(findex);
		}

		internal IEnumerable<BuiltInStyle> GetBuiltInStyles()
		{
			// Returns the built-in style table's collection, which Clear filled with AddDefaults
			// after the XF records were initialized.
			return m_builtInStyles.AllStyles;
		}

		#endregion
	}
}
