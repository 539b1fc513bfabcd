/*
 * Border holds a line style and color for each side and a shadow flag. GetBorderLineWidth turns a
 * style into a width, and Inflate uses those widths to grow a rectangle so that it covers the
 * lines and the shadow. WriteXml and ReadXml keep the border as attributes named by side plus
 * Style or Color. Sides with no line are skipped on write, and on read a missing style becomes
 * None and a missing color black, so every property is overwritten each time a node is read.
 */
using System;
using System.Drawing;
using System.Xml;
using GrapeCity.ActiveReports.Internal;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// The border of a control: a line style and color for each side, and an optional shadow.
    /// </summary>
    public class Border
    {
        public BorderLineStyle LeftStyle { get; set; }

        public BorderLineStyle TopStyle { get; set; }

        public BorderLineStyle RightStyle { get; set; }

        public BorderLineStyle BottomStyle { get; set; }

        public Color LeftColor { get; set; } = Color.Black;

        public Color TopColor { get; set; } = Color.Black;

        public Color RightColor { get; set; } = Color.Black;

        public Color BottomColor { get; set; } = Color.Black;

        public bool Shadow { get; set; }

        /// <summary>
        /// Every member is an enum, a Color or a bool, so this copy shares no state with the
        /// original.
        /// </summary>
        public Border Clone() => (Border)MemberwiseClone();

        /// <summary>
        /// The width of a border line of the style in points at the page scale: thin lines one point,
        /// double and thick lines three.
        /// </summary>
        public static float GetBorderLineWidth(BorderLineStyle style, float pageScale)
        {
            float width;
            switch (style)
            {
                case BorderLineStyle.None:
                    width = 0;
                    break;
                case BorderLineStyle.Solid:
                case BorderLineStyle.Dash:
                case BorderLineStyle.Dot:
                case BorderLineStyle.DashDot:
                case BorderLineStyle.DashDotDot:
                    width = 1;
                    break;
                // Every style not listed above, such as double or thick lines, gets three points.
                default:
                    width = 3;
                    break;
            }
            // A scale of zero or below counts as 1; a Solid line at scale 2 is 2 points wide.
            return width * (pageScale <= 0 ? 1 : pageScale);
        }

        /// <summary>
        /// The rectangle (points) widened by half of each side's line width times the scale, and by the
        /// shadow's two points at the right and bottom.
        /// </summary>
        public Rectangle Inflate(float scale, Rectangle rectangle)
        {
            int Half(BorderLineStyle style) => (int)Math.Ceiling(GetBorderLineWidth(style, scale) / 2);
            int shadow = Shadow ? 2 : 0;
            // With Solid on every side and no shadow, a rectangle from 10,10 to 100,50 becomes 9,9
            // to 101,51.
            return Rectangle.FromLTRB(rectangle.Left - Half(LeftStyle), rectangle.Top - Half(TopStyle),
                rectangle.Right + Half(RightStyle) + shadow, rectangle.Bottom + Half(BottomStyle) + shadow);
        }

        internal void WriteXml(XmlElement controlNode)
        {
            void Side(string name, BorderLineStyle style, Color color)
            {
                // A side with no line writes neither style nor color, so its color reads back as
                // black.
                if (style == BorderLineStyle.None)
                    return;
                PlatformHelper.WriteStringAttr(controlNode, name + "Style", style.ToString());
                PlatformHelper.WriteColorAttr(controlNode, name + "Color", color);
            }
            Side("Left", LeftStyle, LeftColor);
            Side("Top", TopStyle, TopColor);
            Side("Right", RightStyle, RightColor);
            Side("Bottom", BottomStyle, BottomColor);
            // Shadow is written only when true; ReadXml takes a missing attribute as false.
            if (Shadow)
                PlatformHelper.WriteBoolAttr(controlNode, "Shadow", true);
        }

        internal void ReadXml(XmlNode controlNode)
        {
            BorderLineStyle Style(string name)
            {
                string value = null;
                // The style name is matched ignoring case; a name BorderLineStyle does not have
                // makes Enum.Parse throw.
                return ReportAttributes.ReadString(controlNode, name + "Style", ref value)
                    ? (BorderLineStyle)Enum.Parse(typeof(BorderLineStyle), value, true)
                    : BorderLineStyle.None;
            }
            Color ColorOf(string name)
            {
                int value = 0;
                // A missing color gives black, the same as the property defaults.
                return ReportAttributes.ReadInt32(controlNode, name + "Color", ref value) ? PlatformHelper.RGBIntToColor(value) : Color.Black;
            }
            LeftStyle = Style("Left");
            TopStyle = Style("Top");
            RightStyle = Style("Right");
            BottomStyle = Style("Bottom");
            LeftColor = ColorOf("Left");
            TopColor = ColorOf("Top");
            RightColor = ColorOf("Right");
            BottomColor = ColorOf("Bottom");
            bool shadow = false;
            ReportAttributes.ReadBool(controlNode, "Shadow", ref shadow);
            Shadow = shadow;
        }
    }
}
