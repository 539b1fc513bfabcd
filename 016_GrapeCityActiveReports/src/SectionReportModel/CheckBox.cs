/*
 * A check box control whose checked state comes from a bound value or from the file. It draws a
 * small bordered square, puts an X in it when checked, and sets the caption to its right. The
 * checked state is kept both in the binary quick-save stream and as an XML attribute; the caption
 * is kept only in XML. Each save and load calls the base class first, so the control's own data
 * follows the base data in the same order both ways.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Internal;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// A check box with its caption, checked by a bound true value.
    /// </summary>
    public class CheckBox : ARControl
    {
        public bool Checked { get; set; }

        public string Text { get; set; } = string.Empty;

        protected override void SetDefaultBoundValue(object value)
        {
            // A null or DBNull value clears the box; any other value goes through
            // Convert.ToBoolean, so 1 or "True" checks it, 0 clears it, and a string such as "yes"
            // throws FormatException.
            Checked = value != null && !(value is DBNull) && Convert.ToBoolean(value);
        }

        protected override void RenderControl(DrawCanvas page, PointF pageOffset, float startPos, float endPos)
        {
            var bounds = new RectangleF(pageOffset.X + m_location.X, pageOffset.Y + m_location.Y, m_size.Width, m_size.Height);
            // The square is 0.15 wide, or as tall as the control if the control is shorter: a
            // height of 0.1 gives a 0.1 square.
            float box = Math.Min(0.15f, bounds.Height);
            // Centres the square vertically: with a height of 0.25 and a box of 0.15, the square
            // starts 0.05 below the top.
            var boxBounds = new RectangleF(bounds.X, bounds.Y + (bounds.Height - box) / 2, box, box);
            page.DrawBorder(new Border { LeftStyle = BorderLineStyle.Solid, TopStyle = BorderLineStyle.Solid, RightStyle = BorderLineStyle.Solid, BottomStyle = BorderLineStyle.Solid },
                boxBounds.X, boxBounds.Y, boxBounds.Width, boxBounds.Height);
            if (Checked)
                RenderText(page, "X", boxBounds, false);
            // The caption starts half a box width past the square. Its width is clamped at 0, so a
            // control narrower than 1.5 boxes gets an empty rectangle rather than a negative one.
            RenderText(page, Text, new RectangleF(bounds.X + box * 1.5f, bounds.Y, Math.Max(0, bounds.Width - box * 1.5f), bounds.Height), false);
        }

        protected override void QuickSave(BinaryWriter binWriter)
        {
            base.QuickSave(binWriter);
            binWriter.Write(Checked);
        }

        protected override void QuickLoad(BinaryReader binReader)
        {
            base.QuickLoad(binReader);
            Checked = binReader.ReadBoolean();
        }

        protected override bool WriteXml(XmlElement controlNode)
        {
            PlatformHelper.WriteStringAttr(controlNode, "Type", "AR.CheckBox");
            base.WriteXml(controlNode);
            PlatformHelper.WriteStringAttr(controlNode, "Caption", Text);
            // Only a true value is written; ReadXml starts from false, so a missing attribute
            // reads back as unchecked.
            if (Checked)
                PlatformHelper.WriteBoolAttr(controlNode, "Checked", true);
            return true;
        }

        protected override bool ReadXml(XmlNode controlNode)
        {
            base.ReadXml(controlNode);
            string text = null;
            Text = ReportAttributes.ReadString(controlNode, "Caption", ref text) ? text : string.Empty;
            bool check = false;
            ReportAttributes.ReadBool(controlNode, "Checked", ref check);
            Checked = check;
            return true;
        }
    }
}
