/*
 * A control that is never visible and only marks where the page breaks. Its Enabled flag is
 * written to XML only when false, and reads back as true when absent. ReadXml hides the control
 * again after the base read, whatever that read set.
 */
using System.Xml;
using GrapeCity.ActiveReports.Internal;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// Breaks the page at its position in the section, when enabled.
    /// </summary>
    public class PageBreak : ARControl
    {
        public PageBreak()
        {
            Visible = false;
        }

        public bool Enabled { get; set; } = true;

        protected override bool WriteXml(XmlElement controlNode)
        {
            PlatformHelper.WriteStringAttr(controlNode, "Type", "AR.PageBreak");
            base.WriteXml(controlNode);
            if (!Enabled)
                PlatformHelper.WriteBoolAttr(controlNode, "Enabled", false);
            return true;
        }

        protected override bool ReadXml(XmlNode controlNode)
        {
            base.ReadXml(controlNode);
            // Re-applied after base.ReadXml, so whatever the base read set, the break stays
            // hidden.
            Visible = false;
            bool enabled = true;
            ReportAttributes.ReadBool(controlNode, "Enabled", ref enabled);
            Enabled = enabled;
            return true;
        }
    }
}
