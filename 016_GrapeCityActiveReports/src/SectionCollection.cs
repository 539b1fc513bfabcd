using System;
using System.Collections;
using System.ComponentModel;
using System.Xml;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Internal;
using GrapeCity.ActiveReports.SectionReportModel;

namespace GrapeCity.ActiveReports
{
    /// <summary>
    /// The sections of a section report, in the order they nest: report header, page header, group headers,
    /// detail, group footers, page footer, report footer.
    /// </summary>
    public class SectionCollection : CollectionBase, IDisposable
    {
        private readonly SectionReport _report;

        /// <summary>Set while the detail of the current record waits to be printed.</summary>
        internal bool m_bPrintDetailFlag;

        internal SectionCollection(SectionReport report)
        {
            _report = report;
        }

        /// <summary>Raised when a section is added or removed.</summary>
        public event EventHandler Changed;

        public Section this[int index] => (Section)List[index];

        public Section this[string name]
        {
            get
            {
                foreach (Section section in List)
                {
                    if (section.Name == name)
                        return section;
                }
                return null;
            }
        }

        /// <summary>Whether the sections may not be resized while the report runs.</summary>
        internal bool LockShape { get; set; }

        public int Add(Section section)
        {
            section._report = _report;
            return List.Add(section);
        }

        public void Insert(int index, Section section)
        {
            section._report = _report;
            List.Insert(index, section);
        }

        public void AddRange(Section[] sections)
        {
            foreach (var section in sections)
                Add(section);
        }

        public void Remove(Section section) => List.Remove(section);

        public int IndexOf(Section section) => List.IndexOf(section);

        public bool Contains(Section section) => List.Contains(section);

        protected override void OnInsertComplete(int index, object value)
        {
            FireChanged();
            _report.OnSectionAdded(new SectionEventArgs((Section)value, index));
        }

        protected override void OnRemove(int index, object value) => _report.OnSectionRemoving(new SectionEventArgs((Section)value, index));

        protected override void OnRemoveComplete(int index, object value)
        {
            FireChanged();
            _report.OnSectionRemoved(new SectionEventArgs((Section)value, index));
        }

        protected override void OnClearComplete() => FireChanged();

        internal void FireChanged() => Changed?.Invoke(this, EventArgs.Empty);

        /// <summary>Disposes the sections and empties the collection.</summary>
        internal void DestroyComponents()
        {
            foreach (Section section in List)
                section.Dispose();
            Clear();
        }

        /// <summary>
        /// Reads the Section elements of a layout's Sections element: each one's Type attribute gives the kind of
        /// section, and the section reads its attributes and controls itself.
        /// </summary>
        internal void ReadXml(XmlNode sectionsNode)
        {
            foreach (XmlNode node in sectionsNode.ChildNodes)
            {
                if (node.NodeType != XmlNodeType.Element || node.Name != "Section")
                    continue;
                var typeName = node.Attributes?.GetNamedItem("Type")?.Value;
                var section = CreateSection((SectionType)Enum.Parse(typeof(SectionType), typeName, true));
                section._report = _report;
                ((IPersistSection)section).ReadXml(node);
                Add(section);
            }
        }

        /// <summary>Writes the sections as a Sections element of the layout's root.</summary>
        internal void WriteXML(XmlDocument layoutDoc)
        {
            var sectionsNode = layoutDoc.CreateElement("Sections");
            layoutDoc.DocumentElement.AppendChild(sectionsNode);
            foreach (Section section in List)
            {
                var sectionNode = layoutDoc.CreateElement("Section");
                sectionsNode.AppendChild(sectionNode);
                ((IPersistSection)section).WriteXml(sectionNode);
            }
        }

        private static Section CreateSection(SectionType type)
        {
            switch (type)
            {
                case SectionType.ReportHeader: return new ReportHeader();
                case SectionType.ReportFooter: return new ReportFooter();
                case SectionType.PageHeader: return new PageHeader();
                case SectionType.PageFooter: return new PageFooter();
                case SectionType.GroupHeader: return new GroupHeader();
                case SectionType.GroupFooter: return new GroupFooter();
                default: return new Detail();
            }
        }

        public void Dispose() => DestroyComponents();
    }
}
