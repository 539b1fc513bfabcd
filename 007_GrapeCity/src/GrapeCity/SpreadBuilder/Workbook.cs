using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using VELROVEX.ActiveReports.SpreadBuilder.OpenXmlConversion;
using GrapeCity.SpreadBuilder.Style;

namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// This is the main class in the SpreadBuilder library. It represents an Excel spreadsheet that can hold multiple sheets which can be saved to the file or stream.
	/// Use <see cref="DDSheets"/> to add more sheets to the workbook after you created a new workbook with <see cref="Workbook()"/>
	/// or one of other constructors. Once you're happy with the data written to the sheets, call one of <see cref="Save(Stream)"/>
	/// methods to save the workbook as an .xlsx or .xls file.
	/// </summary>
	public partial class Workbook
	{
	#region Private fields
		private static readonly System.Diagnostics.BooleanSwitch tracingSwitch = new System.Diagnostics.BooleanSwitch(StringDecoder.GetString(22575), StringDecoder.GetString(22575));
		private List<BiffColor> m_customColors;
		internal List<BiffColor> m_paletteColors;
		StyleCollection<BorderStyle> _borders;
		StyleCollection<FillStyle> _fills;
		internal FontTable m_fonts;
		internal FormatTable m_formats;
		XfRecordTable m_xfRecords;
		BuiltInStyleTable m_builtInStyles;
		StringCodeTable sharedStrings;
		bool m_WriteDoubleStreamFileRec;
		BiffVersion m_fileVersion = BiffVersion.V8;
		BiffExporter _biffExport;
		OpenXmlExporter _openXmlExport;
		/// <summary>
		/// Filled on each save by PreExport, one entry per XF record.
		/// </summary>
		ushort[] _uniqueXFIndexList;
		/// <summary>
		/// Used only for the binary format and rebuilt on each binary save. It is left unset for
		/// xlsx.
		/// </summary>
		ushort[] _colorTranslationTable;
		/// <summary>
		/// Format limits captured during PreExport. They are used by the verify methods and are
		/// only valid after a save has started.
		/// </summary>
		int _maxColumnCount;
		int _maxRowCount;
		internal Dictionary<XFRecord, int> r_dictionary;
		bool _useDefaultPalette;
		string _sheetName;
	#endregion
	#region Public fields
		/// <summary>
		/// The font name used in the workbook by default
		/// </summary>
		public const string DefaultFontName = "Arial";
		/// <summary>
		/// Default font size in points used in the workbook
		/// </summary>
		public const int DefaultFontSizeInPoints = 10;
	#endregion
	#region Properties
		internal bool WriteDoubleStreamFileRec
		{
			get
			{
				return m_WriteDoubleStreamFileRec;
			}
		}
		IExportHandler ExportHandler
		{
			get
			{
				// Exporters are created lazily and cached per format. The xlsx exporter copies
				// OpenXmlStandard only when it is first built, so later changes to that property
				// are not picked up by it.
				if (_fileFormat == FileFormat.Xlsx)
				{
					if (_openXmlExport == null)
					{
						_openXmlExport = new OpenXmlExporter();
						#pragma warning disable CS0618
						_openXmlExport.OpenXmlStandard = _openXmlStandard;
						#pragma warning restore CS0618
					}
					return _openXmlExport;
				}
				else
				{
					if (_biffExport == null)
					{
						_biffExport = new BiffExporter();
					}
					return _biffExport;
				}
			}
		}

		/// <summary>
		/// Gets or sets whether to use or discard the color palette of the opened worksheet when saving the workbook.
		/// </summary>
		/// <value>True to use the default color palette, false to convert the colors in a worksheet to the best representation based on the loaded color palette.</value>
		/// <remarks>Color conversion uses 'Euclidian distance in the RGB cube' to conversion algorithm. It does not work as expected in all cases. For example, it converts a
		/// grey background cell color to a pink color if the worksheet only used grey color in the loaded color palette and does not include any grey color in the default color palette.</remarks>
		public bool UseDefaultPalette
		{
			get
			{
				return _useDefaultPalette;
			}
			set
			{
				_useDefaultPalette = value;
			}
		}

		public string SheetName
		{
			get
			{
				return _sheetName;
			}
			set
			{
				_sheetName = value;
			}
		}

	#endregion
	#region Tracing methods
		/// <summary>
		/// Calls compile away unless DDTRACEVERBOSE is defined, and the switch must also be enabled
		/// at runtime.
		/// </summary>
		[Conditional("DDTRACEVERBOSE")]
		[DebuggerHidden]
		internal static void TraceVerbose(string message)
		{
			if (!tracingSwitch.Enabled)
				return;
			Trace.WriteLine(message);
			Trace.Flush();
		}


		[Conditional("DDTRACEVERBOSE")]
		[DebuggerHidden]
		internal static void TraceVerbose(string message, params object[] args)
		{
			// Arguments are formatted only after the switch check, so disabled tracing does no
			// formatting.
			if (!tracingSwitch.Enabled)
				return;
			Trace.WriteLine(string.Format(message, args));
			Trace.Flush();
		}
		#endregion
		internal CrcMapper mapCRC = new CrcMapper();
	}
}
