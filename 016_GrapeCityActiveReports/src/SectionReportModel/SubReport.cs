using System.Drawing;
using System.Xml;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Internal;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// A section report run inside a section of another: the parent lays out the child's pages into the
    /// control's bounds.
    /// </summary>
    public class SubReport : ARControl
    {
        private RectangleF _cachedBounds;

        /// <summary>The report run in the control.</summary>
        public SectionReport Report { get; set; }

        /// <summary>The name of the layout file of the report, for a report given by name.</summary>
        public string ReportName { get; set; }

        /// <summary>Whether the border is closed at the page edges where the subreport is cut.</summary>
        public bool CloseBorder { get; set; }

        public bool CanGrow { get; set; } = true;

        public bool CanShrink { get; set; }

        /// <summary>Data handed to the subreport before its data source is set (an XML node list of the parent).</summary>
        internal object DelayedBindingObject { get; set; }

        /// <summary>Keeps the designed bounds, which the layout changes while it grows the control.</summary>
        internal void CacheBounds()
        {
            _cachedBounds = GetBounds();
        }

        internal RectangleF CachedBounds => _cachedBounds;

        /// <summary>The designed height, before the layout grew the control.</summary>
        internal float GetOrigHeight() => _cachedBounds.IsEmpty ? m_size.Height : _cachedBounds.Height;

        protected override bool WriteXml(XmlElement controlNode)
        {
            PlatformHelper.WriteStringAttr(controlNode, "Type", "AR.SubReport");
            base.WriteXml(controlNode);
            if (!string.IsNullOrEmpty(ReportName))
                PlatformHelper.WriteStringAttr(controlNode, "ReportName", ReportName);
            return true;
        }

        protected override bool ReadXml(XmlNode controlNode)
        {
            base.ReadXml(controlNode);
            string name = null;
            ReportName = ReportAttributes.ReadString(controlNode, "ReportName", ref name) ? name : null;
            return true;
        }
    }
}
