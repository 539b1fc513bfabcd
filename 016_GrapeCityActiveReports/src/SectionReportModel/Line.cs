/*
 * A line control whose two end points are stored as its location plus a signed size. The four
 * coordinate properties are computed from that pair and rebuilt through one routine. Rendering
 * sets the page's pen from the line's color, style and weight, and draws a single or double line.
 * The XML form stores the points in twips (1440 per inch), plus color, weight and style. The
 * binary quick-save form adds only the color to the base data.
 */
using System.Drawing;
using System.IO;
using System.Xml;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Internal;
using Page = GrapeCity.ActiveReports.Document.Section.Page;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// A line between two points of its section (inches), drawn with its color, weight (points) and style.
    /// </summary>
    public class Line : ARControl
    {
        public float X1
        {
            get { return m_location.X; }
            // Each coordinate setter rebuilds location and size from all four points, so the other
            // end stays put. For example, with X1 = 1 and X2 = 3 (width 2), setting X1 to 2 gives
            // width 1 and X2 stays 3.
            set { SetPoints(value, Y1, X2, Y2); }
        }

        public float Y1
        {
            get { return m_location.Y; }
            set { SetPoints(X1, value, X2, Y2); }
        }

        public float X2
        {
            get { return m_location.X + m_size.Width; }
            set { SetPoints(X1, Y1, value, Y2); }
        }

        public float Y2
        {
            get { return m_location.Y + m_size.Height; }
            set { SetPoints(X1, Y1, X2, value); }
        }

        public Color LineColor { get; set; } = Color.Black;

        public float LineWeight { get; set; } = 1;

        public LineStyle LineStyle { get; set; } = LineStyle.Solid;

        /// <summary>Whether the line keeps to the bottom of its section when the section grows.</summary>
        public bool AnchorBottom { get; set; }

        protected override ControlType ControlType => ControlType.Line;

        // The bounds run from the first point to the second, so a line can go up or left: its size is negative then.
        private void SetPoints(float x1, float y1, float x2, float y2)
        {
            m_location = new PointF(x1, y1);
            m_size = new SizeF(x2 - x1, y2 - y1);
        }

        internal override void RenderOnPage(Page page, DrawCanvas canvas, PointF pageOffset, float startPos, float endPos)
        {
            // Transparent and None draw nothing and leave the page's pen unchanged.
            if (LineStyle == LineStyle.None || LineStyle == LineStyle.Transparent)
                return;
            page.ForeColor = LineColor;
            // The byte cast relies on LineStyle's values matching the page's pen styles by number.
            page.PenStyle = (PenStyles)(byte)LineStyle;
            // The weight is truncated to a whole number, so 1.75 draws as 1.
            page.PenWidth = (short)LineWeight;
            // The page offset moves both end points from section coordinates to page coordinates.
            float x1 = pageOffset.X + X1, y1 = pageOffset.Y + Y1, x2 = pageOffset.X + X2, y2 = pageOffset.Y + Y2;
            if (LineStyle == LineStyle.Double)
                page.DrawDoubleLine(x1, y1, x2, y2);
            else
                page.DrawLine(x1, y1, x2, y2);
        }

        protected override void QuickSave(BinaryWriter binWriter)
        {
            base.QuickSave(binWriter);
            // Only the color is added after the base data; QuickLoad reads it back in the same
            // order.
            binWriter.Write(LineColor.ToArgb());
        }

        protected override void QuickLoad(BinaryReader binReader)
        {
            base.QuickLoad(binReader);
            LineColor = Color.FromArgb(binReader.ReadInt32());
        }

        protected override bool WriteXml(XmlElement controlNode)
        {
            PlatformHelper.WriteStringAttr(controlNode, "Type", "AR.Line");
            base.WriteXml(controlNode);
            // Inches are written as twips, 1440 per inch: an X1 of 0.5 becomes 720.
            PlatformHelper.WriteSingleAttr(controlNode, "X1", X1 * 1440f);
            PlatformHelper.WriteSingleAttr(controlNode, "Y1", Y1 * 1440f);
            PlatformHelper.WriteSingleAttr(controlNode, "X2", X2 * 1440f);
            PlatformHelper.WriteSingleAttr(controlNode, "Y2", Y2 * 1440f);
            PlatformHelper.WriteColorAttr(controlNode, "LineColor", LineColor);
            PlatformHelper.WriteSingleAttr(controlNode, "LineWeight", LineWeight);
            PlatformHelper.WriteStringAttr(controlNode, "LineStyle", LineStyle.ToString());
            return true;
        }

        protected override bool ReadXml(XmlNode controlNode)
        {
            base.ReadXml(controlNode);
            // Each point starts from its current value in twips, so a missing attribute keeps
            // whatever base.ReadXml left. The four values are divided back to inches and applied
            // together.
            float x1 = X1 * 1440f, y1 = Y1 * 1440f, x2 = X2 * 1440f, y2 = Y2 * 1440f;
            ReportAttributes.ReadSingle(controlNode, "X1", ref x1);
            ReportAttributes.ReadSingle(controlNode, "Y1", ref y1);
            ReportAttributes.ReadSingle(controlNode, "X2", ref x2);
            ReportAttributes.ReadSingle(controlNode, "Y2", ref y2);
            SetPoints(x1 / 1440f, y1 / 1440f, x2 / 1440f, y2 / 1440f);
            int color = 0;
            // The color changes only when the attribute is present; otherwise the current color
            // stays.
            if (ReportAttributes.ReadInt32(controlNode, "LineColor", ref color))
                LineColor = PlatformHelper.RGBIntToColor(color);
            // A missing LineWeight resets the weight to 1 rather than keeping the current value.
            float weight = 1;
            ReportAttributes.ReadSingle(controlNode, "LineWeight", ref weight);
            LineWeight = weight;
            string style = null;
            if (ReportAttributes.ReadString(controlNode, "LineStyle", ref style))
                LineStyle = (LineStyle)System.Enum.Parse(typeof(LineStyle), style, true);
            return true;
        }
    }
}
