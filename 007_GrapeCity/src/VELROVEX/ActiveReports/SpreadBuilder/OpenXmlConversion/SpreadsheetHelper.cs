/*
 * Holds the shared constants and conversions used when turning a built spreadsheet model into Open
 * XML parts. It covers unit conversion between character-width units, twips, pixels and EMUs, and
 * mapping model enums onto Open XML enum values. It also gives per-format limits and helpers for
 * byte encoding and cell-relative offsets. Every format-dependent helper treats Xlsx as one case
 * and any other FileFormat as the older binary case. No state is shared beyond read-only static
 * tables, so calls can come in any order.
 */
using DocumentFormat.OpenXml.Drawing;
using GrapeCity.SpreadBuilder;
using GrapeCity.SpreadBuilder.Cells;
using GrapeCity.SpreadBuilder.Imaging;
using GrapeCity.SpreadBuilder.Style;
using OSXML = global::DocumentFormat.OpenXml.Spreadsheet;
using OPKG = global::DocumentFormat.OpenXml.Packaging;

namespace VELROVEX.ActiveReports.SpreadBuilder.OpenXmlConversion
{
  internal static class SpreadsheetHelper
  {
    /// <summary>
    /// Five number-format indexes, stored next to a Japanese variant of the same length so the two
    /// can be swapped index for index.
    /// </summary>
    internal static readonly ushort[] DEFAULT_BUILTINSTYLES_FORMATINDEXES = new ushort[5]
    {
      (ushort) 44,
      (ushort) 42,
      (ushort) 9,
      (ushort) 43,
      (ushort) 41
    };
    internal static readonly ushort[] DEFAULT_BUILTINSTYLES_FORMATINDEXES_JP = new ushort[5]
    {
      (ushort) 8,
      (ushort) 6,
      (ushort) 9,
      (ushort) 40,
      (ushort) 38
    };
    /// <summary>
    /// Six built-in style records, each with level 0xff and a distinct indexXF and builtInStyleNo.
    /// </summary>
    internal static readonly BuiltInStyle[] DEFAULT_BUILTINSTYLES = new BuiltInStyle[] {
      new BuiltInStyle() {
        level = (byte) 0xffu,
        indexXF = 32787,
        builtInStyleNo = 3
      },
      new BuiltInStyle() {
        level = (byte) 0xffu,
        indexXF = 32788,
        builtInStyleNo = 6
      },
      new BuiltInStyle() {
        level = (byte) 0xffu,
        indexXF = 32784,
        builtInStyleNo = 4
      },
      new BuiltInStyle() {
        level = (byte) 0xffu,
        indexXF = 32785,
        builtInStyleNo = 7
      },
      new BuiltInStyle() {
        level = (byte) 0xffu,
        indexXF = 32768,
        builtInStyleNo = 0
      },
      new BuiltInStyle() {
        level = (byte) 0xffu,
        indexXF = 32786,
        builtInStyleNo = 5
      }
    };

    public const int EMUS_PER_INCH = 914400;
    public const int EMUS_PER_POINT = 12700;
    public const int XLS_MAX_COLUMN_COUNT = 256;
    public const int XLSX_MAX_COLUMN_COUNT = 16384;
    public const int XLS_MAX_ROW_COUNT = 65536;
    public const int XLSX_MAX_ROW_COUNT = 1048576;
    public const int XLS_MAX_HPB_COUNT = 1026;
    public const int XLSX_MAX_HPB_COUNT = 1022;
    public const int XLS_MAX_VPB_COUNT = 255;
    public const int XLSX_MAX_VPB_COUNT = 1023;
    public const int XLS_MAX_PASSWORD_LENGTH = 15;
    public const int XLSX_MAX_PASSWORD_LENGTH = 255;
    public const float DefaultRowHeight = 12.75f;
    public const int DpiX = 96;
    internal static readonly int JAPANESE_LCID = 1041;
    internal static readonly string DEFAULT_AUTHOR = "GrapeCity";
    internal static readonly string DEFAULT_PROTECTEDBY = Resources.beb;

    /// <summary>
    /// Any format other than Xlsx, not only Xls, gets the smaller limits in these helpers.
    /// </summary>
    public static string FileFormatString(FileFormat version) => (version != FileFormat.Xlsx ? "excel.sheet.8" : "excel.sheet.12");
    public static int GetMaxPasswordLength(FileFormat version) => version != FileFormat.Xlsx ? 15 : 255;
    public static int GetMaxColumnCount(FileFormat version) => version != FileFormat.Xlsx ? 256 : 16384;
    public static int GetMaxRowCount(FileFormat version) => version != FileFormat.Xlsx ? 65536 : 1048576;
    public static int GetMaxHorizontalPageBreaksCount(FileFormat version) => version != FileFormat.Xlsx ? 1026 : 1022;
    public static int GetMaxVerticalPageBreaksCount(FileFormat version) => version != FileFormat.Xlsx ? 255 : 1023;

    /// <summary>
    /// iCharWidth is in 1/256ths of a character; for example, 2560 at 7 pixels per character gives
    /// 2560*7/256 = 70 pixels, rounded to the nearest whole pixel.
    /// </summary>
    internal static int ColumnWidthToPixels(int iCharWidth, float pixelsPerChar) => (int) global::System.Math.Round((double) ((float) iCharWidth * pixelsPerChar / 256f), 0);
    /// <summary>
    /// Twips divided by 20 give points, divided by 72 give inches, times 96 give pixels: 300 twips
    /// is 15 points and 20 pixels.
    /// </summary>
    internal static float TwipsToPixels(int twip) => (float) twip / 20f / 72f * 96f;
    /// <summary>
    /// The width is rounded to whole pixels before the EMU conversion, so the result is always a
    /// multiple of 9525.
    /// </summary>
    internal static float ColumnWidthToEmus(int iCharWidth, float pixelsPerChar) => SpreadsheetHelper.IntPixelsToEmus(SpreadsheetHelper.ColumnWidthToPixels(iCharWidth, pixelsPerChar));
    internal static float TwipsToEmus(int iCharWidth) => SpreadsheetHelper.PixelsToEmus(SpreadsheetHelper.TwipsToPixels(iCharWidth));
    internal static float IntPixelsToEmus(int iPixel) => SpreadsheetHelper.PixelsToEmus((float) iPixel);
    /// <summary>
    /// At 96 pixels and 914400 EMUs per inch, one pixel is 9525 EMUs; 70 pixels gives 666750.
    /// </summary>
    internal static float PixelsToEmus(float pixels) => pixels / 96f * 914400f;
    /// <summary>
    /// Returns an empty string for null input; otherwise each byte is written in decimal, so {1, 2,
    /// 255} with "," gives "1,2,255".
    /// </summary>
    internal static string JoinBytes(byte[] bytes, string strSeparator)
    {
      string strCatenatedString = string.Empty;
      if (bytes != null)
      {
        int length = bytes.Length;
        string[] strArray = new string[length];
        for (int index = 0; index < length; ++index)
          strArray[index] = bytes[index].ToString();
        strCatenatedString = string.Join(strSeparator, strArray);
      }
      return strCatenatedString;
    }

    /// <summary>
    /// Reverses ColumnWidthToPixels, treating width as inches at 96 DPI. For example, 1 at 7 pixels
    /// per character gives 96/7*256 ≈ 3510.86, truncated to 3510.
    /// </summary>
    internal static int WidthToColumnUnits(float width, float pixelsPerChar) => (int) global::System.Math.Truncate((double) (width * 96f / pixelsPerChar * 256f));

    /// <summary>
    /// Scales by 72*21 = 1512 and rounds up, so 0.5 gives 756.
    /// </summary>
    internal static int RoundedPointsFromLength(float v) => (int) global::System.Math.Ceiling((double) (v * 72f * 21f));

    /// <summary>
    /// Values 0 to 7 pass through unchanged and anything else becomes 3. The ushort cast makes any
    /// negative enum value wrap above 7, so it also becomes 3.
    /// </summary>
    internal static ushort ToBorderLineIndex(BorderLineStyle lineStyle) => (int) (ushort) lineStyle <= 7 ? (ushort) lineStyle : (ushort) 3;

    internal static OSXML.UnderlineValues ToUnderlineValue(FontUnderlineStyles underline)
    {
      switch (underline)
      {
        case FontUnderlineStyles.Double:
          return OSXML.UnderlineValues.Double;
        case FontUnderlineStyles.DoubleAcc:
          return OSXML.UnderlineValues.DoubleAccounting;
        case FontUnderlineStyles.Single:
          return OSXML.UnderlineValues.Single;
        case FontUnderlineStyles.SingleAcc:
          return OSXML.UnderlineValues.SingleAccounting;
        default:
          return OSXML.UnderlineValues.None;
      }
    }

    /// <summary>
    /// Any blip type other than EMF, PNG, JPEG and WMF is written as a BMP part.
    /// </summary>
    internal static OPKG.PartTypeInfo ToImagePartType(MSOBLIPTYPE msoblipType)
    {
      switch (msoblipType)
      {
        case MSOBLIPTYPE.msoblipEMF:
          return OPKG.ImagePartType.Emf;
        case MSOBLIPTYPE.msoblipPNG:
          return OPKG.ImagePartType.Png;
        case MSOBLIPTYPE.msoblipJPEG:
          return OPKG.ImagePartType.Jpeg;
        case MSOBLIPTYPE.msoblipWMF:
          return OPKG.ImagePartType.Wmf;
        default:
          return OPKG.ImagePartType.Bmp;
      }
    }

    /// <summary>
    /// Only the seven listed error values are accepted. Any other value, including a boolean one,
    /// throws ArgumentException.
    /// </summary>
    internal static string ToErrorString(BiffCellBoolErrValues v)
    {
      switch (v)
      {
        case BiffCellBoolErrValues.Div0:
          return "#DIV/0!";
        case BiffCellBoolErrValues.NA:
          return "#N/A";
        case BiffCellBoolErrValues.Name:
          return "#NAME?";
        case BiffCellBoolErrValues.Null:
          return "#NULL!";
        case BiffCellBoolErrValues.Num:
          return "#NUM!";
        case BiffCellBoolErrValues.Ref:
          return "#REF!";
        case BiffCellBoolErrValues.Value:
          return "#VALUE!";
        default:
          throw new System.ArgumentException(StringDecoder.GetString(24807));
      }
    }

    /// <summary>
    /// SquareDot and RoundDot share SystemDot. Any style without a case throws instead of falling
    /// back to a default.
    /// </summary>
    internal static PresetLineDashValues ToPresetLineDash(LineStyles style)
    {
      switch (style)
      {
        case LineStyles.Dash:
          return PresetLineDashValues.Dash;
        case LineStyles.DashDot:
          return PresetLineDashValues.DashDot;
        case LineStyles.LooselySpacedSquareDot:
          return PresetLineDashValues.Dot;
        case LineStyles.LongDash:
          return PresetLineDashValues.LargeDash;
        case LineStyles.LongDashDot:
          return PresetLineDashValues.LargeDashDot;
        case LineStyles.LongDashDotDot:
          return PresetLineDashValues.LargeDashDotDot;
        case LineStyles.Solid:
          return PresetLineDashValues.Solid;
        case LineStyles.SmallDash:
          return PresetLineDashValues.SystemDash;
        case LineStyles.SmallDashSquareDot:
          return PresetLineDashValues.SystemDashDot;
        case LineStyles.SmallDashSquareDotSquareDot:
          return PresetLineDashValues.SystemDashDotDot;
        case LineStyles.SquareDot:
        case LineStyles.RoundDot:
          return PresetLineDashValues.SystemDot;
        default:
          throw new System.ArgumentException(StringDecoder.GetString(24777));
      }
    }

    /// <summary>
    /// Unlisted arrowhead styles give no line end rather than an error.
    /// </summary>
    internal static LineEndValues ToLineEndValue(LineArrowHeadStyles style)
    {
      switch (style)
      {
        case LineArrowHeadStyles.DoubleEndedFilled:
          return LineEndValues.Oval;
        case LineArrowHeadStyles.DoubleEndedOpen:
          return LineEndValues.Diamond;
        case LineArrowHeadStyles.Filled:
          return LineEndValues.Stealth;
        case LineArrowHeadStyles.Open:
          return LineEndValues.Triangle;
        default:
          return LineEndValues.None;
      }
    }

    /// <summary>
    /// Unlisted styles, Solid included, map to a solid line.
    /// </summary>
    internal static PresetLineDashValues ToImageLineDash(ImageLineStyle style)
    {
      switch (style)
      {
        case ImageLineStyle.Dash:
          return PresetLineDashValues.SystemDash;
        case ImageLineStyle.DashDot:
          return PresetLineDashValues.SystemDashDot;
        case ImageLineStyle.DashDotDot:
          return PresetLineDashValues.SystemDashDotDot;
        case ImageLineStyle.Dot:
          return PresetLineDashValues.SystemDot;
        default:
          return PresetLineDashValues.Solid;
      }
    }

    /// <summary>
    /// Builds a 16.16 fixed-point value: bytes 0–1 hold the fraction and bytes 2–3 the integer
    /// part, each in BitConverter's machine byte order. Because Floor rounds down, 1.5 gives
    /// integer 1 and fraction 32768, while -1.25 gives integer -2 and fraction 0.75*65536 = 49152.
    /// </summary>
    internal static byte[] ToFixedPointBytes(float val)
    {
      short num1 = (short) global::System.Math.Floor((double) val);
      ushort num2 = (ushort) ((val - num1) * 65536.0);
      byte[] numArray1 = global::System.BitConverter.GetBytes(num1);
      byte[] numArray2 = global::System.BitConverter.GetBytes(num2);
      byte[] numArray3 = new byte[4];
      numArray2.CopyTo((global::System.Array) numArray3, 0);
      numArray1.CopyTo((global::System.Array) numArray3, 2);
      return numArray3;
    }

    /// <summary>
    /// Expresses a pixel offset inside a cell as a fraction of that cell's size, scaled to 256 for
    /// rows or 1024 for columns. When isHeight is false, row is used as the column index.
    /// </summary>
    internal static int GetScaledCellOffset(DDSheet sheet, int row, int iCellSize, bool isHeight)
    {
      // An offset of zero returns 0 at once without reading the sheet.
      if (iCellSize == 0)
        return 0;
      int num1 = isHeight ? 256 : 1024;
      int num2 = 0;
      if (isHeight)
        num2 = (int) SpreadsheetHelper.TwipsToPixels(sheet.GetRowHeight(row));
      else
        num2 = SpreadsheetHelper.ColumnWidthToPixels((int) sheet.ColInfos.GetColumnWidth((short) row), sheet.ParentSheets.OwnerBook.PixelsPerChar);
      // For example, an offset of 10 in a 300-twip row, which is 20 pixels, gives 10/20*256 = 128.
      return (int) ((float) iCellSize / (float) num2 * num1);
    }
  }
}
