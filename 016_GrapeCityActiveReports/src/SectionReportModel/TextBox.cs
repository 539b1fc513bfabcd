/*
 * Keeps the string a text control shows in step with its bound value. Setting Value formats it
 * with the output format and the report's culture, and rendering, measuring, saving and XML all
 * work from that stored text. Flex sizing measures the text in the box's width and changes the
 * height only as CanGrow and CanShrink allow. A page cut is moved onto a whole-line boundary. The
 * binary save appends the text after the base data. XML writes most attributes only when they
 * differ from the defaults that ReadXml falls back to.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Xml;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Internal;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// A box of text bound to a field or an expression: it shows the bound value in its output format, grows
    /// with its text, and can sum its values over a group, a page or the whole report.
    /// </summary>
    public class TextBox : ARControl
    {
        private string _text = string.Empty;
        private object _value;

        /// <summary>The text the box shows.</summary>
        public string Text
        {
            get { return _text; }
            // A null assignment is stored as an empty string, so rendering, measuring and saving
            // never meet a null text.
            set { _text = value ?? string.Empty; }
        }

        /// <summary>The value bound to the box, before formatting.</summary>
        public object Value
        {
            get { return _value; }
            set
            {
                // Setting Value always replaces the text with its formatted form; setting Text
                // later changes only the shown string and leaves Value as it was.
                _value = value;
                _text = FormatValue(value);
            }
        }

        /// <summary>The format the value is shown in ("C", "#,##0.00_)", "d"): a named style or a .NET format.</summary>
        public string OutputFormat { get; set; }

        /// <summary>The field whose distinct values a distinct summary counts.</summary>
        public string DistinctField { get; set; }

        public SummaryType SummaryType { get; set; }

        public SummaryFunc SummaryFunc { get; set; }

        public SummaryRunning SummaryRunning { get; set; }

        /// <summary>The group header whose group a subtotal is taken over.</summary>
        public string SummaryGroup { get; set; }

        public bool CanGrow { get; set; } = true;

        public bool CanShrink { get; set; }

        public bool MultiLine { get; set; } = true;

        public bool WordWrap { get; set; } = true;

        protected override ControlType ControlType => ControlType.TextBox;

        /// <summary>
        /// When the box belongs to no report, the current thread's culture does the formatting.
        /// </summary>
        internal string FormatValue(object value)
            => Controls.TextFormat.Format(value, OutputFormat, Report?.Culture ?? CultureInfo.CurrentCulture, out _);

        protected override void SetDefaultBoundValue(object value)
        {
            // Going through the Value setter formats the bound value into the text at once.
            Value = value;
        }

        protected override void RenderControl(DrawCanvas page, PointF pageOffset, float startPos, float endPos)
            => RenderTextControl(page, pageOffset, startPos, endPos, _text, WordWrap);

        protected override bool SupportsFlexSizeCore() => CanGrow || CanShrink;

        /// <summary>The height of the text in the box's width: more when it can grow, less when it can shrink.</summary>
        protected override bool FlexSizeCore(ref SizeF size)
        {
            // Example: the text needs 30 in a box 20 high; with CanGrow the height becomes 30. If
            // it needs 10, CanShrink makes it 10. With neither flag set, the height stays 20.
            float needed = MeasureTextHeight(_text, size.Width);
            float height = size.Height;
            if (CanGrow && needed > height)
                height = needed;
            if (CanShrink && needed < height)
                height = needed;
            // Returning false tells the caller no resize is needed.
            if (height == size.Height)
                return false;
            size = new SizeF(size.Width, height);
            return true;
        }

        protected override bool CanCutCore(float pos) => true;

        /// <summary>Moves the cut up to the bottom of the last whole line of the text above it.</summary>
        protected override bool CalcCutCore(ref float pos)
        {
            // The line height is the text's total height divided by its laid-out line count.
            // Example: 60 over 4 lines gives 15, and a cut at 50 becomes floor(50/15 + 0.0001) *
            // 15 = 45. The small offset keeps a cut that already sits on a boundary, such as 45,
            // from dropping a line through rounding.
            float line = MeasureTextHeight(_text, m_size.Width) / LayoutLines(Report?.TextLayout, _text, m_size.Width, WordWrap).Length;
            if (line > 0)
                pos = (float)Math.Floor(pos / line + 1e-4f) * line;
            return true;
        }

        protected override void QuickSave(BinaryWriter binWriter)
        {
            base.QuickSave(binWriter);
            // The text follows the base data, and QuickLoad reads it back in the same order.
            binWriter.Write(_text);
        }

        protected override void QuickLoad(BinaryReader binReader)
        {
            base.QuickLoad(binReader);
            _text = binReader.ReadString();
        }

        protected override bool WriteXml(XmlElement controlNode)
        {
            // The type attribute is written before the base attributes.
            PlatformHelper.WriteStringAttr(controlNode, "Type", "AR.Field");
            base.WriteXml(controlNode);
            if (!string.IsNullOrEmpty(_text))
                PlatformHelper.WriteStringAttr(controlNode, "Text", _text);
            if (!string.IsNullOrEmpty(OutputFormat))
                PlatformHelper.WriteStringAttr(controlNode, "OutputFormat", OutputFormat);
            // CanGrow defaults to true on read, so only false is stored.
            if (!CanGrow)
                PlatformHelper.WriteBoolAttr(controlNode, "CanGrow", false);
            if (CanShrink)
                PlatformHelper.WriteBoolAttr(controlNode, "CanShrink", true);
            // The summary attributes are saved only together. When SummaryType is None they are
            // left out, and ReadXml gives back Sum and None for them.
            if (SummaryType != SummaryType.None)
            {
                PlatformHelper.WriteStringAttr(controlNode, "SummaryType", SummaryType.ToString());
                PlatformHelper.WriteStringAttr(controlNode, "SummaryFunc", SummaryFunc.ToString());
                PlatformHelper.WriteStringAttr(controlNode, "SummaryRunning", SummaryRunning.ToString());
                if (!string.IsNullOrEmpty(SummaryGroup))
                    PlatformHelper.WriteStringAttr(controlNode, "SummaryGroup", SummaryGroup);
            }
            if (!string.IsNullOrEmpty(DistinctField))
                PlatformHelper.WriteStringAttr(controlNode, "DistinctField", DistinctField);
            return true;
        }

        protected override bool ReadXml(XmlNode controlNode)
        {
            base.ReadXml(controlNode);
            string value = null;
            // The holder is reset to null before each read, so an earlier attribute's text is
            // never taken for this one.
            _text = ReportAttributes.ReadString(controlNode, "Text", ref value) ? value : string.Empty;
            value = null;
            OutputFormat = ReportAttributes.ReadString(controlNode, "OutputFormat", ref value) ? value : null;
            // The flag holds the default before each ReadBool, and an absent attribute leaves it
            // unchanged.
            bool flag = true;
            ReportAttributes.ReadBool(controlNode, "CanGrow", ref flag);
            CanGrow = flag;
            flag = false;
            ReportAttributes.ReadBool(controlNode, "CanShrink", ref flag);
            CanShrink = flag;
            value = null;
            // Enum.Parse takes the enum names that WriteXml writes with ToString; an unknown name
            // throws.
            SummaryType = ReportAttributes.ReadString(controlNode, "SummaryType", ref value) ? (SummaryType)Enum.Parse(typeof(SummaryType), value) : SummaryType.None;
            value = null;
            SummaryFunc = ReportAttributes.ReadString(controlNode, "SummaryFunc", ref value) ? (SummaryFunc)Enum.Parse(typeof(SummaryFunc), value) : SummaryFunc.Sum;
            value = null;
            SummaryRunning = ReportAttributes.ReadString(controlNode, "SummaryRunning", ref value) ? (SummaryRunning)Enum.Parse(typeof(SummaryRunning), value) : SummaryRunning.None;
            value = null;
            SummaryGroup = ReportAttributes.ReadString(controlNode, "SummaryGroup", ref value) ? value : null;
            value = null;
            DistinctField = ReportAttributes.ReadString(controlNode, "DistinctField", ref value) ? value : null;
            return true;
        }
    }
}
