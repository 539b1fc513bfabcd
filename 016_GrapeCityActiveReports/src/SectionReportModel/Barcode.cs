/*
 * The control keeps its barcode text, supplement text and reading direction, and fills the first
 * two from data binding through the two bound-value overrides. Drawing clips to the slice of the
 * control on the current page, turns its bounds into twips and hands a page drawing device to the
 * barcode engine, then draws the border. QuickSave and QuickLoad add the same three values after
 * the base state in a fixed order. WriteXml and ReadXml add a type tag, the caption and the
 * direction to the base layout attributes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;
using GrapeCity.ActiveReports.BarCodes;
using GrapeCity.ActiveReports.BarCodes.Drawing;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Internal;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// A barcode of its text, with the supplement some symbologies add: the barcode engine draws its bars and
    /// caption onto the page through a page drawing device.
    /// </summary>
    public class Barcode : ARControl
    {
        public string Text { get; set; } = string.Empty;

        public string SupplementText { get; set; } = string.Empty;

        public string SupplementDataField { get; set; }

        /// <summary>The way the barcode reads on the page.</summary>
        public Direction Direction { get; set; }

        protected override ControlType ControlType => ControlType.Barcode;

        /// <summary>
        /// A null bound value becomes an empty string, so Text is never set to null from data.
        /// </summary>
        protected override void SetDefaultBoundValue(object value) => Text = value?.ToString() ?? string.Empty;

        protected override void SetSecondaryBoundValue(object value) => SupplementText = value?.ToString() ?? string.Empty;

        /// <summary>
        /// Only the band between startPos and endPos is clipped, so a barcode split across pages
        /// draws its matching part on each page.
        /// </summary>
        protected override void RenderControl(DrawCanvas page, PointF pageOffset, float startPos, float endPos)
        {
            var bounds = new RectangleF(pageOffset.X + m_location.X, pageOffset.Y + m_location.Y, m_size.Width, m_size.Height);
            page.SaveClip();
            page.IntersectClip(bounds.X, bounds.Y + startPos, bounds.Width, endPos - startPos);
            // At 1440 twips to the inch, a control 2 by 0.5 inches becomes 2880 by 720 twips.
            var twips = new RectangleF(bounds.X * 1440, bounds.Y * 1440, bounds.Width * 1440, bounds.Height * 1440);
            var vertical = Direction == Direction.TopToBottom || Direction == Direction.BottomToTop;
            // For vertical directions the frame swaps width and height, so the 2 by 0.5 inch
            // control above gives a frame 720 wide and 2880 high.
            var frame = new RectangleF(twips.X, twips.Y, vertical ? twips.Height : twips.Width, vertical ? twips.Width : twips.Height);
            using (var device = new PageDrawingDevice(page.TextLayout, page, TextAlignment.Center, StyleRule.Font, StyleRule.ForeColor, Direction, twips))
                BarcodeEngine.Draw(device, Text, frame);
            // The clip is put back before the border is drawn, so the border covers the whole
            // bounds.
            page.RestoreClip();
            RenderBorder(page, bounds);
        }

        protected override void QuickSave(BinaryWriter binWriter)
        {
            base.QuickSave(binWriter);
            // QuickLoad reads these in the same order; the two must change together.
            binWriter.Write(Text);
            binWriter.Write(SupplementText);
            binWriter.Write((int)Direction);
        }

        protected override void QuickLoad(BinaryReader binReader)
        {
            base.QuickLoad(binReader);
            Text = binReader.ReadString();
            SupplementText = binReader.ReadString();
            Direction = (Direction)binReader.ReadInt32();
        }

        protected override bool WriteXml(XmlElement controlNode)
        {
            PlatformHelper.WriteStringAttr(controlNode, "Type", "AR.Barcode");
            base.WriteXml(controlNode);
            // Only Text is written as the caption; SupplementText and SupplementDataField are not
            // written here.
            PlatformHelper.WriteStringAttr(controlNode, "Caption", Text);
            PlatformHelper.WriteStringAttr(controlNode, "Direction", Direction.ToString());
            return true;
        }

        protected override bool ReadXml(XmlNode controlNode)
        {
            base.ReadXml(controlNode);
            string text = null;
            Text = ReportAttributes.ReadString(controlNode, "Caption", ref text) ? text : string.Empty;
            string direction = null;
            // A missing Direction attribute gives LeftToRight; Enum.Parse here matches case and
            // throws on a name Direction does not have.
            Direction = ReportAttributes.ReadString(controlNode, "Direction", ref direction) ? (Direction)Enum.Parse(typeof(Direction), direction) : Direction.LeftToRight;
            return true;
        }
    }
}
