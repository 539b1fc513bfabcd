using System.Drawing;
using System.IO;
using System.Xml;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Internal;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// A barcode of its text, with the supplement some symbologies add. The bars themselves are drawn by
    /// the barcode engine, which this library does not hold: the control shows its text.
    /// </summary>
    public class Barcode : ARControl
    {
        public string Text { get; set; } = string.Empty;

        public string SupplementText { get; set; } = string.Empty;

        public string SupplementDataField { get; set; }

        protected override ControlType ControlType => ControlType.Barcode;

        protected override void SetDefaultBoundValue(object value) => Text = value?.ToString() ?? string.Empty;

        protected override void SetSecondaryBoundValue(object value) => SupplementText = value?.ToString() ?? string.Empty;

        protected override void RenderControl(DrawCanvas page, PointF pageOffset, float startPos, float endPos)
            => RenderTextControl(page, pageOffset, startPos, endPos, Text, false);

        protected override void QuickSave(BinaryWriter binWriter)
        {
            base.QuickSave(binWriter);
            binWriter.Write(Text);
            binWriter.Write(SupplementText);
        }

        protected override void QuickLoad(BinaryReader binReader)
        {
            base.QuickLoad(binReader);
            Text = binReader.ReadString();
            SupplementText = binReader.ReadString();
        }

        protected override bool WriteXml(XmlElement controlNode)
        {
            PlatformHelper.WriteStringAttr(controlNode, "Type", "AR.Barcode");
            base.WriteXml(controlNode);
            PlatformHelper.WriteStringAttr(controlNode, "Caption", Text);
            return true;
        }

        protected override bool ReadXml(XmlNode controlNode)
        {
            base.ReadXml(controlNode);
            string text = null;
            Text = ReportAttributes.ReadString(controlNode, "Caption", ref text) ? text : string.Empty;
            return true;
        }
    }
}
