/*
 * Converts the spreadsheet builder's enums for alignment, fill pattern, border, print orientation
 * and page order into the matching Open XML SDK values. It also converts small byte codes into
 * line-end width and length values. Each extension method is a single switch that maps case by
 * case, so results do not depend on the numeric values behind either enum. Reordering or
 * renumbering members of a source enum leaves the results unchanged, but a new member needs its
 * own case. A value with no case reaches the default branch and throws, so no conversion falls
 * back to a substitute value.
 */
using DocumentFormat.OpenXml.Spreadsheet;
using GrapeCity.SpreadBuilder.Printing;
using GrapeCity.SpreadBuilder.Style;

namespace VELROVEX.ActiveReports.SpreadBuilder.OpenXmlConversion
{
    internal static class StyleValueExtensions
    {
        /// <summary>
        /// Each named member maps to the SDK value of the same name. Any other member, or an
        /// integer cast to the enum outside these cases, throws ArgumentOutOfRangeException.
        /// </summary>
        public static HorizontalAlignmentValues ToHorizontalAlignmentValues(this XFRecord8_hAlignments hAlignments)
        {
            switch (hAlignments)
            {
                case XFRecord8_hAlignments.General:
                    return HorizontalAlignmentValues.General;
                case XFRecord8_hAlignments.Left:
                    return HorizontalAlignmentValues.Left;
                case XFRecord8_hAlignments.Center:
                    return HorizontalAlignmentValues.Center;
                case XFRecord8_hAlignments.Right:
                    return HorizontalAlignmentValues.Right;
                case XFRecord8_hAlignments.Fill:
                    return HorizontalAlignmentValues.Fill;
                case XFRecord8_hAlignments.Justify:
                    return HorizontalAlignmentValues.Justify;
                default:
                    // The decoded text becomes the parameter name and the boxed input becomes
                    // ActualValue. The null message leaves the exception with its default text.
                    throw new System.ArgumentOutOfRangeException(StringDecoder.GetString(21213), (object) hAlignments, null);
            }
        }

        public static VerticalAlignmentValues ToVerticalAlignmentValues(this XFRecord8_vAlignments hAlignments)
        {
            switch (hAlignments)
            {
                case XFRecord8_vAlignments.Top:
                    return VerticalAlignmentValues.Top;
                // Middle is the only name that changes here, because the SDK calls vertical
                // centering Center.
                case XFRecord8_vAlignments.Middle:
                    return VerticalAlignmentValues.Center;
                case XFRecord8_vAlignments.Bottom:
                    return VerticalAlignmentValues.Bottom;
                case XFRecord8_vAlignments.Justify:
                    return VerticalAlignmentValues.Justify;
                default:
                    // Thrown in the same form as the horizontal case, carrying the unmatched
                    // value.
                    throw new System.ArgumentOutOfRangeException(StringDecoder.GetString(21201), (object) hAlignments, null);
            }
        }

        /// <summary>
        /// All nineteen cases keep their names, so None maps to PatternValues.None instead of
        /// throwing.
        /// </summary>
        public static PatternValues ToPatternValues(this PatternType patternType)
        {
            switch (patternType)
            {
                case PatternType.None:
                    return PatternValues.None;
                case PatternType.Solid:
                    return PatternValues.Solid;
                case PatternType.MediumGray:
                    return PatternValues.MediumGray;
                case PatternType.DarkGray:
                    return PatternValues.DarkGray;
                case PatternType.LightGray:
                    return PatternValues.LightGray;
                case PatternType.DarkHorizontal:
                    return PatternValues.DarkHorizontal;
                case PatternType.DarkVertical:
                    return PatternValues.DarkVertical;
                case PatternType.DarkDown:
                    return PatternValues.DarkDown;
                case PatternType.DarkUp:
                    return PatternValues.DarkUp;
                case PatternType.DarkGrid:
                    return PatternValues.DarkGrid;
                case PatternType.DarkTrellis:
                    return PatternValues.DarkTrellis;
                case PatternType.LightHorizontal:
                    return PatternValues.LightHorizontal;
                case PatternType.LightVertical:
                    return PatternValues.LightVertical;
                case PatternType.LightDown:
                    return PatternValues.LightDown;
                case PatternType.LightUp:
                    return PatternValues.LightUp;
                case PatternType.LightGrid:
                    return PatternValues.LightGrid;
                case PatternType.LightTrellis:
                    return PatternValues.LightTrellis;
                case PatternType.Gray125:
                    return PatternValues.Gray125;
                case PatternType.Gray0625:
                    return PatternValues.Gray0625;
                default:
                    // An unmatched pattern throws with the value attached, so a new PatternType
                    // member needs a case here before it can be converted.
                    throw new System.ArgumentOutOfRangeException(StringDecoder.GetString(21157), (object) patternType, null);
            }
        }

        /// <summary>
        /// Fourteen styles map by name. Only SlantedDashDot differs, becoming the SDK's
        /// SlantDashDot.
        /// </summary>
        public static BorderStyleValues ToBorderStyleValues(this BorderLineStyle borderLineStyle)
        {
            switch (borderLineStyle)
            {
                case BorderLineStyle.None:
                    return BorderStyleValues.None;
                case BorderLineStyle.Thin:
                    return BorderStyleValues.Thin;
                case BorderLineStyle.Medium:
                    return BorderStyleValues.Medium;
                case BorderLineStyle.Dashed:
                    return BorderStyleValues.Dashed;
                case BorderLineStyle.Dotted:
                    return BorderStyleValues.Dotted;
                case BorderLineStyle.Thick:
                    return BorderStyleValues.Thick;
                case BorderLineStyle.Double:
                    return BorderStyleValues.Double;
                case BorderLineStyle.Hair:
                    return BorderStyleValues.Hair;
                case BorderLineStyle.MediumDashed:
                    return BorderStyleValues.MediumDashed;
                case BorderLineStyle.DashDot:
                    return BorderStyleValues.DashDot;
                case BorderLineStyle.MediumDashDot:
                    return BorderStyleValues.MediumDashDot;
                case BorderLineStyle.DashDotDot:
                    return BorderStyleValues.DashDotDot;
                case BorderLineStyle.MediumDashDotDot:
                    return BorderStyleValues.MediumDashDotDot;
                case BorderLineStyle.SlantedDashDot:
                    return BorderStyleValues.SlantDashDot;
                default:
                    // Any unmatched border style fails the same way, with the value in
                    // ActualValue.
                    throw new System.ArgumentOutOfRangeException(StringDecoder.GetString(21177), (object) borderLineStyle, null);
            }
        }

        /// <summary>
        /// Only Portrait and Landscape are handled; any other value throws instead of falling back
        /// to a default orientation.
        /// </summary>
        public static OrientationValues ToOrientationValues(this PagePrintOrientation pagePrintOrientation)
        {
            switch (pagePrintOrientation)
            {
                case PagePrintOrientation.Portrait:
                    return OrientationValues.Portrait;
                case PagePrintOrientation.Landscape:
                    return OrientationValues.Landscape;
                default:
                    throw new System.ArgumentOutOfRangeException(StringDecoder.GetString(21129), (object) pagePrintOrientation, null);
            }
        }

        /// <summary>
        /// Both print orders map by name, and the default branch catches any value cast from
        /// another integer.
        /// </summary>
        public static PageOrderValues ToPageOrderValues(this PagePrintOrder pagePrintOrder)
        {
            switch (pagePrintOrder)
            {
                case PagePrintOrder.DownThenOver:
                    return PageOrderValues.DownThenOver;
                case PagePrintOrder.OverThenDown:
                    return PageOrderValues.OverThenDown;
                default:
                    throw new System.ArgumentOutOfRangeException(StringDecoder.GetString(21140), (object) pagePrintOrder, null);
            }
        }

        /// <summary>
        /// Maps the byte codes 0, 1 and 2 to Small, Medium and Large. For example, 1 gives Medium
        /// and 3 throws.
        /// </summary>
        public static DocumentFormat.OpenXml.Drawing.LineEndWidthValues ToLineEndWidthValues(this byte val)
        {
            switch (val)
            {
                case 0:
                    return DocumentFormat.OpenXml.Drawing.LineEndWidthValues.Small;
                case 1:
                    return DocumentFormat.OpenXml.Drawing.LineEndWidthValues.Medium;
                case 2:
                    return DocumentFormat.OpenXml.Drawing.LineEndWidthValues.Large;
                default:
                    // Unlike the enum methods, this throws a plain ArgumentException that carries
                    // only the decoded message, with no parameter name and no offending value.
                    throw new System.ArgumentException(StringDecoder.GetString(21093));
            }
        }

        /// <summary>
        /// Uses the same scale as ToLineEndWidthValues (0 = Small, 1 = Medium, 2 = Large) but
        /// returns the length enum, and any byte above 2 throws.
        /// </summary>
        public static DocumentFormat.OpenXml.Drawing.LineEndLengthValues ToLineEndLengthValues(this byte val)
        {
            switch (val)
            {
                case 0:
                    return DocumentFormat.OpenXml.Drawing.LineEndLengthValues.Small;
                case 1:
                    return DocumentFormat.OpenXml.Drawing.LineEndLengthValues.Medium;
                case 2:
                    return DocumentFormat.OpenXml.Drawing.LineEndLengthValues.Large;
                default:
                    // As in the width method, the exception holds only a message, so callers
                    // cannot read the rejected byte from it.
                    throw new System.ArgumentException(StringDecoder.GetString(21087));
            }
        }
    }
}
