using System;
using System.Drawing;
using System.IO;
using System.Xml;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Internal;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// Text about the run of the report: its format string puts in the page number ({PageNumber}), the page
    /// count ({PageCount}, once the report's totals give it) and the run date ({RunDateTime}).
    /// </summary>
    public class ReportInfo : ARControl
    {
        private double _pageN;
        private double _pageM;
        private bool _pageNGiven;

        public string FormatString { get; set; } = "Page {PageNumber} of {PageCount}";

        /// <summary>The function its page summary is taken with.</summary>
        public SummaryFunc SummaryFunc { get; set; } = SummaryFunc.Count;

        /// <summary>The group header whose pages it counts, by name; none counts the pages of the report.</summary>
        public string SummaryGroup { get; set; }

        /// <summary>Whether its page number runs on through the group (or the report) rather than being that of the page laid out.</summary>
        public SummaryRunning SummaryRunning { get; set; }

        /// <summary>The text the control shows for the page numbers it was given.</summary>
        public string Text => FormatString
            .Replace("{PageNumber}", PageNumber.ToString(Report?.Culture ?? System.Globalization.CultureInfo.CurrentCulture))
            .Replace("{PageCount}", _pageM.ToString(Report?.Culture ?? System.Globalization.CultureInfo.CurrentCulture))
            .Replace("{RunDateTime}", DateTime.Now.ToString(Report?.Culture ?? System.Globalization.CultureInfo.CurrentCulture));

        /// <summary>The number of the page: the one the totals gave, else that of the page being drawn.</summary>
        private double PageNumber => _pageN > 0 ? _pageN : (Report?.GetRunningPageNo() ?? 0) + 1;

        /// <summary>Forgets the page numbers, for a new run.</summary>
        internal void Reset()
        {
            _pageN = 0;
            _pageM = 0;
            _pageNGiven = false;
        }

        /// <summary>Sets the number of the page.</summary>
        internal void SetPageNValue(double value)
        {
            _pageN = value;
            _pageNGiven = true;
        }

        /// <summary>A running page count gives the number of the page in its group.</summary>
        protected override void SetDefaultBoundValue(object value)
        {
            if (value is double page)
                SetPageNValue(page);
        }

        /// <summary>Sets the number of pages.</summary>
        internal void SetPageMValue(double value) => _pageM = value;

        protected override ControlType ControlType => ControlType.TextBox;

        protected override void RenderControl(DrawCanvas page, PointF pageOffset, float startPos, float endPos)
            => RenderTextControl(page, pageOffset, startPos, endPos, Text, false);

        protected override void QuickSave(BinaryWriter binWriter)
        {
            base.QuickSave(binWriter);
            // The number of the page the section is laid out on is kept with it, for a footer drawn later (a fix-up),
            // unless a running page count gave it.
            binWriter.Write(_pageNGiven ? _pageN : (Report?.GetRunningPageNo() ?? 0) + 1);
            binWriter.Write(_pageM);
            binWriter.Write(_pageNGiven);
        }

        protected override void QuickLoad(BinaryReader binReader)
        {
            base.QuickLoad(binReader);
            _pageN = binReader.ReadDouble();
            _pageM = binReader.ReadDouble();
            _pageNGiven = binReader.ReadBoolean();
        }

        protected override bool WriteXml(XmlElement controlNode)
        {
            PlatformHelper.WriteStringAttr(controlNode, "Type", "AR.ReportInfo");
            base.WriteXml(controlNode);
            PlatformHelper.WriteStringAttr(controlNode, "FormatString", FormatString);
            if (!string.IsNullOrEmpty(SummaryGroup))
                PlatformHelper.WriteStringAttr(controlNode, "SummaryGroup", SummaryGroup);
            if (SummaryRunning != SummaryRunning.None)
                PlatformHelper.WriteStringAttr(controlNode, "SummaryRunning", SummaryRunning.ToString());
            return true;
        }

        protected override bool ReadXml(XmlNode controlNode)
        {
            base.ReadXml(controlNode);
            string format = null;
            if (ReportAttributes.ReadString(controlNode, "FormatString", ref format))
                FormatString = format;
            format = null;
            SummaryGroup = ReportAttributes.ReadString(controlNode, "SummaryGroup", ref format) ? format : null;
            format = null;
            SummaryRunning = ReportAttributes.ReadString(controlNode, "SummaryRunning", ref format) ? (SummaryRunning)Enum.Parse(typeof(SummaryRunning), format) : SummaryRunning.None;
            return true;
        }
    }
}
