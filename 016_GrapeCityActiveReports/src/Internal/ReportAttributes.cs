/*
 * Holds string constants for report attribute names, plus helpers that read one attribute from an
 * XmlNode as a string, bool, int or float. When the attribute is absent, each Read method returns
 * false and leaves the ref value as it was. When it is present, the method assigns the value and
 * returns true, and bad text surfaces as an exception from the parse call. Attribute lookup in
 * System.Xml is case-sensitive, so each constant must match the exact casing used in the XML.
 */
using System.Xml;

namespace GrapeCity.ActiveReports.Internal
{
	internal static class ReportAttributes
	{
		/// <summary>
		/// This name and the next stay lowercase, unlike most names here; "Culture" would not match
		/// them.
		/// </summary>
		public const string CULTURE = "culture";

		public const string CALENDAR = "calendar";

		/// <summary>
		/// The string "MOD" is what gets matched, not the identifier's spelling.
		/// </summary>
		public const string MODIFIER = "MOD";

		/// <summary>
		/// These three are all upper case, like CLSID, DSN and SQL below, and must be written that
		/// way in the XML.
		/// </summary>
		public const string GUIDLIB = "GUIDLIB";

		public const string GUIDREP = "GUIDREP";

		public const string LICENSE = "LICENSE";

		public const string PRINTWIDTH = "PrintWidth";

		public const string MAXPAGES = "MaxPages";

		public const string DOCUMENTNAME = "DocumentName";

		public const string TOCVISIBLE = "TOCVisible";

		public const string TOCENABLED = "TOCEnabled";

		public const string TOCWIDTH = "TOCWidth";

		public const string PAGESETTINGS = "PageSettings";

		public const string SECTIONS = "Sections";

		public const string STYLESHEET = "StyleSheet";

		public const string LEFTMARGIN = "LeftMargin";

		public const string RIGHTMARGIN = "RightMargin";

		public const string TOPMARGIN = "TopMargin";

		public const string BOTTOMMARGIN = "BottomMargin";

		public const string GUTTERMARGIN = "GutterMargin";

		public const string MIRRORMARGINS = "MirrorMargins";

		public const string GUTTERDIRECTION = "GutterDirection";

		public const string PAGEVERTALIGNMENT = "PageVertAlignment";

		public const string PAPERNAME = "PaperName";

		public const string PAPERSIZE = "PaperSize";

		public const string PAPERWIDTH = "PaperWidth";

		public const string PAPERHEIGHT = "PaperHeight";

		public const string ORIENTATION = "Orientation";

		public const string PAPERBIN = "PaperBin";

		public const string PAPERBINNAME = "PaperBinName";

		public const string DUPLEX = "Duplex";

		public const string COLLATE = "Collate";

		public const string NAME = "Name";

		public const string DESC = "Description";

		public const string TITLE = "Title";

		public const string VISIBLE = "Visible";

		/// <summary>
		/// HEIGHT and HIEGHT hold the same string, so either constant finds the same attribute.
		/// </summary>
		public const string HEIGHT = "Height";

		public const string COLUMNCOUNT = "ColumnCount";

		public const string COLUMNDIRECTION = "ColumnDirection";

		public const string COLUMNSPACING = "ColumnSpacing";

		public const string UNDERLAYNEXT = "UnderlayNext";

		/// <summary>
		/// The singular and plural forms are distinct strings; a lookup for one never returns the
		/// other.
		/// </summary>
		public const string DATASOURCE = "DataSource";

		public const string DATASOURCES = "DataSources";

		public const string DATAFIELD = "DataField";

		public const string GRPKEEPTOGETHER = "GroupKeepTogether";

		/// <summary>
		/// The string is "ColKeepTogether", which does not mirror the pattern of
		/// "GroupKeepTogether" above.
		/// </summary>
		public const string COLGRPKEEPTOGETHER = "ColKeepTogether";

		public const string REPEATSTYLE = "RepeatStyle";

		public const string COLUMNLAYOUT = "ColumnLayout";

		public const string BACKSTYLE = "BackStyle";

		public const string TRANSPARENTSTYLE2 = "TransparentStyle2";

		public const string BACKCOLOR = "BackColor";

		public const string BACKCOLOR2 = "BackColor2";

		public const string BACKGROUNDSTYLE = "BackgroundStyle";

		public const string GRADIENTSTYLE = "GradientStyle";

		public const string BACKGROUNDPATTERN = "BackgroundPattern";

		public const string NEWPAGE = "NewPage";

		public const string NEWCOLUMN = "NewColumn";

		public const string KEEPTOGETHER = "KeepTogether";

		public const string CANGROW = "CanGrow";

		public const string CANSHRINK = "CanShrink";

		public const string RIGHTTOLEFT = "RightToLeft";

		public const string PRINTATBOTTOM = "PrintAtBottom";

		/// <summary>
		/// The matched string is "ContentAlign", shorter than the identifier.
		/// </summary>
		public const string CONTENTALIGNMENT = "ContentAlign";

		public const string EXPRERROR = "ExprError";

		public const string AUTOREPLACEFIELDS = "AutoReplaceFields";

		public const string DATATYPE = "DataType";

		public const string REPEATTOFILL = "RepeatToFill";

		public const string MINCONDENSERATE = "MinCondenseRate";

		public const string ALIGNMENT = "Alignment";

		public const string BARWIDTH = "BarWidth";

		public const string BARHEIGHT = "BarHeight";

		public const string BARSTYLE = "BarStyle";

		public const string CHECKSUM = "Checksum";

		public const string CAPTIONPOS = "CaptionPos";

		public const string DIRECTION = "Direction";

		/// <summary>
		/// FONTNAME matches "Font"; size and style are read from separate attributes.
		/// </summary>
		public const string FONTNAME = "Font";

		public const string FONTSIZE = "FontSize";

		public const string FONTSTYLE = "FontStyle";

		public const string VERSION = "Version";

		public const string X1 = "X1";

		public const string X2 = "X2";

		public const string Y1 = "Y1";

		public const string Y2 = "Y2";

		public const string LEFT = "Left";

		public const string TOP = "Top";

		public const string RIGHT = "Right";

		public const string BOTTOM = "Bottom";

		public const string WIDTH = "Width";

		public const string HIEGHT = "Height";

		/// <summary>
		/// Border names follow a BorderSideStyle and BorderSideColor pattern for four sides, with
		/// BorderShadow as a fifth entry.
		/// </summary>
		public const string TOPSTYLE = "BorderTopStyle";

		public const string TOPCOLOR = "BorderTopColor";

		public const string LEFTSTYLE = "BorderLeftStyle";

		public const string LEFTCOLOR = "BorderLeftColor";

		public const string RIGHTSTYLE = "BorderRightStyle";

		public const string RIGHTCOLOR = "BorderRightColor";

		public const string BOTTOMSTYLE = "BorderBottomStyle";

		public const string BOTTOMCOLOR = "BorderBottomColor";

		public const string SHADOW = "BorderShadow";

		public const string TYPE = "Type";

		public const string CLSID = "CLSID";

		public const string HYPERLINK = "HyperLink";

		public const string CAPTION = "Caption";

		public const string MULTILINE = "Multiline";

		public const string ANGLE = "Angle";

		public const string CLASSNAME = "ClassName";

		public const string STYLE = "Style";

		public const string COUNTNULLVALUES = "CountNullValues";

		public const string TEXT = "Text";

		public const string OUTPUTFORMAT = "OutputFormat";

		public const string CURRENCYCULTURE = "CurrencyCulture";

		public const string SUMMARYTYPE = "SummaryType";

		public const string SUMMARYFUNC = "SummaryFunc";

		public const string SUMMARYRUNNING = "SummaryRunning";

		public const string SUMMARYGROUP = "SummaryGroup";

		/// <summary>
		/// DISTINCTFIELD matches "SummaryDistinct", keeping the Summary prefix shared with the
		/// three names above.
		/// </summary>
		public const string DISTINCTFIELD = "SummaryDistinct";

		public const string VALUE = "Value";

		public const string VALUEBINARY = "ValueBinary";

		public const string FORECOLOR = "ForeColor";

		public const string SIZEMODE = "SizeMode";

		public const string PICTUREALIGNMENT = "PictureAlignment";

		public const string LINESTYLE = "LineStyle";

		public const string LINECOLOR = "LineColor";

		public const string LINEWEIGHT = "LineWeight";

		public const string DATA = "Data";

		public const string RADIUS = "Radius";

		public const string SHAPE = "Shape";

		public const string MAXLENGTH = "MaxLength";

		public const string REPORTNAME = "ReportName";

		public const string ENABLED = "Enabled";

		public const string CLASS = "Class";

		/// <summary>
		/// Several names in this block are close in meaning but are distinct, case-sensitive
		/// strings, such as UserID and Username, or DataSourceName and DSN.
		/// </summary>
		public const string PROVIDER = "Provider";

		public const string DATASOURCENAME = "DataSourceName";

		public const string CONNECTIONSTRING = "ConnectionString";

		public const string RECORDSOURCE = "RecordSource";

		public const string USERID = "UserID";

		public const string PASSWORD = "Password";

		public const string DEFAULTDATABASE = "DefaultDatabase";

		public const string COMMANDTIMEOUT = "CommandTimeout";

		public const string CONNECTIONTIMEOUT = "ConnectionTimeout";

		public const string CONNECTMODE = "ConnectMode";

		public const string LOCKTYPE = "LockType";

		public const string ISOLATIONLEVEL = "IsolationLevel";

		public const string MAXROWS = "MaxRows";

		public const string DSN = "DSN";

		public const string CONNECT = "Connect";

		public const string SQL = "SQL";

		public const string LOGINTIMEOUT = "LoginTimeout";

		public const string QUERYTIMEOUT = "QueryTimeout";

		public const string ROWSETSIZE = "RowsetSize";

		public const string RESULTSETTYPE = "ResultsetType";

		public const string LOGMESSAGES = "LogMessages";

		/// <summary>
		/// Callers use the identifier KETSETSIZE; the attribute it matches is "KeySetSize".
		/// </summary>
		public const string KETSETSIZE = "KeySetSize";

		public const string OPTIONS = "Options";

		public const string CURSORDRIVER = "CursorDriver";

		/// <summary>
		/// Callers use the identifier ERRORTRESHOLD; the attribute it matches is "ErrorThreshold".
		/// </summary>
		public const string ERRORTRESHOLD = "ErrorThreshold";

		public const string PROMPT = "Prompt";

		public const string USERNAME = "Username";

		public const string DISPLAYFORMAT = "DisplayFormat";

		public const string FILEURL = "FileURL";

		public const string RECORDSETPATTERN = "RecordsetPattern";

		public const string DATABASENAME = "DatabaseName";

		public const string SYSTEMDB = "SystemDB";

		public const string DEFAULTCURSORTYPE = "DefaultCursorType";

		public const string DEFAULTTYPE = "DefaultType";

		public const string EXCLUSIVE = "Exclusive";

		public const string RECORDSETTYPE = "RecordsetType";

		public const string SCRIPT = "Script";

		public const string SCRIPTLANG = "ScriptLang";

		public const string REPORTSERVERURI = "ReportServerUri";

		public const string TAG = "Tag";

		public const string TOOLBARVISIBLE = "ToolbarVisible";

		public const string ID = "ID";

		public const string USERDATA = "UserData";

		public const string SHOWPARAMUI = "ShowParamUI";

		/// <summary>
		/// The trailing 3 is part of the attribute name itself.
		/// </summary>
		public const string WATERMARK3 = "Watermark3";

		public const string MASTERREPORT = "MasterReport";

		/// <summary>
		/// This pair holds the same strings as WATERMARKALIGNMENT and WATERMARKPRINTONPAGES, so
		/// both pairs find the same attributes.
		/// </summary>
		public const string XMLWATERMARKALIGNMENT = "WatermarkAlignment";

		public const string XMLWATERMARKPRINTONPAGES = "WatermarkPrintOnPages";

		public const string WATERMARKALIGNMENT = "WatermarkAlignment";

		public const string WATERMARKPRINTONPAGES = "WatermarkPrintOnPages";

		public const string RULERVISIBLE = "RulerVisible";

		public const string ZOOM = "Zoom";

		public const string CLOSEBORDER = "CloseBorder";

		public const string RECT = "rect";

		/// <summary>
		/// Unlike the other constants, this one and the next include angle brackets, giving literal
		/// start and end tag text for the "rect" element.
		/// </summary>
		public const string XMLELEM_RECT = "<rect>";

		public const string XMLENDELEM_RECT = "</rect>";

		public const string AUTOSIZE = "AutoSize";

		public const string QRCODE = "QRCode";

		public const string MICROQRCODE = "MicroQRCode";

		public const string PDF417 = "PDF417";

		public const string MICROPDF417 = "MicroPDF417";

		public const string GS1CompositeType = "GS1CompositeType";

		public const string GS1CompositeValue = "GS1CompositeValue";

		public const string CODE49 = "CODE49";

		/// <summary>
		/// The matched string is the short upper-case "ANCHORB".
		/// </summary>
		public const string ANCHORBOTTOM = "ANCHORB";

		public const string CALCULATEDFIELDS = "CalculatedFields";

		public const string FORMULA = "Formula";

		public const string FIELDTYPE = "FieldType";

		public const string DEFAULTVALUE = "DefaultValue";

		public const string KEY = "Key";

		public const string DATE = "Date";

		public const string FORMATSTRING = "FormatString";

		public const string QUERYCREATED = "QueryCreated";

		public const string PROMPTUSER = "PromptUser";

		public const string CHARACTERSPACING = "CharacterSpacing";

		public const string LINESPACING = "LineSpacing";

		public const string PADDINGLEFT = "PaddingLeft";

		public const string PADDINGTOP = "PaddingTop";

		public const string PADDINGRIGHT = "PaddingRight";

		public const string PADDINGBOTTOM = "PaddingBottom";

		public const string REPORTCOMPONENTTRAY = "ReportComponentTray";

		public const string PARAMETERS = "Parameters";

		public const string ROUNDINGRADIUS = "RoundingRadius";

		public const string ROUNDINGRADIUSTL = "RoundingRadiusTL";

		public const string ROUNDINGRADIUSTR = "RoundingRadiusTR";

		public const string ROUNDINGRADIUSBR = "RoundingRadiusBR";

		public const string ROUNDINGRADIUSBL = "RoundingRadiusBL";

		/// <summary>
		/// The identifier RSSEXPANDESTACKED matches the string "RSSExpandedStacked".
		/// </summary>
		public const string RSSEXPANDESTACKED = "RSSExpandedStacked";

		public const string DATAMATRIX = "DataMatrix";

		public const string MAXICODE = "MaxiCode";

		public const string AZTEC = "Aztec";

		public const string QuietZoneLeft = "QuietZoneLeft";

		public const string QuietZoneRight = "QuietZoneRight";

		public const string QuietZoneTop = "QuietZoneTop";

		public const string QuietZoneBottom = "QuietZoneBottom";

		public const string NWRatio = "NWRatio";

		public const string SupplementBarHeight = "SupplementBarHeight";

		public const string SupplementCaptionPos = "SupplementCaptionPos";

		public const string SupplementText = "SupplementText";

		public const string SupplementDataField = "SupplementDataField";

		public const string SupplementSpacing = "SupplementSpacing";

		public const string CaptionGrouping = "CaptionGrouping";

		/// <summary>
		/// The value is returned as stored, with no trimming. An attribute present with empty text
		/// sets val to "" and still returns true.
		/// </summary>
		public static bool ReadString(XmlNode node, string attribName, ref string val)
		{
			XmlNode namedItem = node.Attributes.GetNamedItem(attribName);

			// The parameter is reassigned only inside this call; the caller's node reference is
			// not changed. The same applies in the methods below.
			node = namedItem;

			if (node == null)
				return false;

			val = node.Value;
			return true;
		}

		public static bool ReadBool(XmlNode node, string attribName, ref bool val)
		{
			XmlNode namedItem = node.Attributes.GetNamedItem(attribName);

			node = namedItem;

			if (node == null)
				return false;

			// Only the exact lowercase words are recognised; "True" or "FALSE" fall through to the
			// integer parse.
			if (node.Value == "true")
			{
				val = true;
			}
			else if (node.Value == "false")
			{
				val = false;
			}
			else
			{
				// A number converts to true when non-zero, so "1" and "-1" give true and "0" gives
				// false. Text such as "yes" makes int.Parse throw FormatException before val is
				// assigned.
				val = System.Convert.ToBoolean(int.Parse(node.Value));
			}
			return true;
		}

		public static bool ReadInt32(XmlNode node, string attribName, ref int val)
		{
			XmlNode namedItem = node.Attributes.GetNamedItem(attribName);

			node = namedItem;

			if (node == null)
				return false;

			// int.Parse uses the current culture. "1.5" throws FormatException and "3000000000"
			// throws OverflowException, and in either case val keeps its prior value.
			val = int.Parse(node.Value);
			return true;
		}

		public static bool ReadSingle(XmlNode node, string attribName, ref float val)
		{
			XmlNode namedItem = node.Attributes.GetNamedItem(attribName);

			node = namedItem;

			if (node == null)
				return false;

			// The invariant culture fixes '.' as the decimal separator, so "1.5" reads as 1.5
			// whatever the thread culture. A comma is taken as a group separator, not a decimal
			// point.
			val = float.Parse(node.Value, System.Globalization.CultureInfo.InvariantCulture);
			return true;
		}
	}
}
