/*
 * A text control whose text is either a fixed caption or the value of its bound field. The text is
 * never null. It is drawn through the shared text-rendering routine, with word wrap as set. The
 * text is kept both in the binary quick-save stream and as the Caption XML attribute; the wrap
 * setting is not stored.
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
    /// A fixed text, or a text bound to a field.
    /// </summary>
    public class Label : ARControl
    {
        private string _text = string.Empty;

        public string Text
        {
            get { return _text; }
            // A null assignment is stored as the empty string. This keeps QuickSave safe, because
            // BinaryWriter.Write throws on a null string.
            set { _text = value ?? string.Empty; }
        }

        public bool WordWrap { get; set; } = true;

        protected override ControlType ControlType => ControlType.TextBox;

        protected override void SetDefaultBoundValue(object value)
        {
            // Null and DBNull give an empty text. Other values are formatted with the report's
            // culture, or the current culture when there is no report; for example, 1.5 under a
            // comma-decimal culture becomes "1,5".
            _text = value == null || value is DBNull ? string.Empty : Convert.ToString(value, Report?.Culture ?? System.Globalization.CultureInfo.CurrentCulture);
        }

        protected override void RenderControl(DrawCanvas page, PointF pageOffset, float startPos, float endPos)
            => RenderTextControl(page, pageOffset, startPos, endPos, _text, WordWrap);

        protected override void QuickSave(BinaryWriter binWriter)
        {
            base.QuickSave(binWriter);
            binWriter.Write(_text);
        }

        protected override void QuickLoad(BinaryReader binReader)
        {
            base.QuickLoad(binReader);
            // The text is read right after the base data, the same order QuickSave wrote it.
            _text = binReader.ReadString();
        }

        protected override bool WriteXml(XmlElement controlNode)
        {
            PlatformHelper.WriteStringAttr(controlNode, "Type", "AR.Label");
            base.WriteXml(controlNode);
            PlatformHelper.WriteStringAttr(controlNode, "Caption", _text);
            return true;
        }

        protected override bool ReadXml(XmlNode controlNode)
        {
            base.ReadXml(controlNode);
            string caption = null;
            // A missing Caption gives an empty text rather than leaving the old one.
            _text = ReportAttributes.ReadString(controlNode, "Caption", ref caption) ? caption : string.Empty;
            return true;
        }
    }
}
