/*
 * Holds a section's controls and keeps them tied to that section. Adding a control sets its Parent
 * to the section. Each insert, removal or clear raises Version and then the Changed event. Inserts
 * and removals also notify the section, but only when this collection is the section's own
 * Controls. ReadXml builds controls from the Type attribute of each Control element through a
 * case-insensitive factory table. It skips the name check, so loaded files may hold duplicate
 * names that Add would refuse. WriteXml writes the controls in list order, so a reload restores
 * the same order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using GrapeCity.ActiveReports.Internal;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// The controls of a section. Each change raises <see cref="Changed"/> and moves <see cref="Version"/> on,
    /// by which the section knows to rebuild the list of controls its layout draws.
    /// </summary>
    public class ControlCollection : CollectionBase
    {
        /// <summary>
        /// The lookup ignores case, so "ar.label" also creates a Label. A Type with no entry makes
        /// ReadXml throw.
        /// </summary>
        private static readonly Dictionary<string, Func<ARControl>> ControlTypes = new Dictionary<string, Func<ARControl>>(StringComparer.OrdinalIgnoreCase)
        {
            { "AR.Field", () => new TextBox() },
            { "AR.Label", () => new Label() },
            { "AR.Line", () => new Line() },
            { "AR.Shape", () => new Shape() },
            { "AR.Image", () => new Picture() },
            { "AR.SubReport", () => new SubReport() },
            { "AR.Barcode", () => new Barcode() },
            { "AR.ReportInfo", () => new ReportInfo() },
            { "AR.PageBreak", () => new PageBreak() },
            { "AR.CheckBox", () => new CheckBox() },
            { "AR.RTF", () => new RichTextBox() }
        };

        private readonly Section _section;

        internal ControlCollection(Section section)
        {
            _section = section;
        }

        public event EventHandler Changed;

        /// <summary>Moves on with every change of the collection.</summary>
        internal int Version { get; private set; }

        public ARControl this[int index] => (ARControl)List[index];

        public ARControl this[string name]
        {
            get
            {
                // The scan is linear and returns the first match, or null. Names are compared with
                // ==, so the name match is case-sensitive, unlike the type lookup.
                foreach (ARControl control in List)
                {
                    if (control.Name == name)
                        return control;
                }
                return null;
            }
        }

        /// <summary>Adds the control; a control whose name another control of the section has is refused.</summary>
        public int Add(ARControl control)
        {
            // Controls with a null or empty name skip the check, so any number of unnamed controls
            // can be added. A duplicate throws before the collection changes.
            if (!string.IsNullOrEmpty(control.Name) && this[control.Name] != null)
                throw new ArgumentException("A control named " + control.Name + " is in the section already.");
            return AddWithoutNameCheck(control);
        }

        internal int AddWithoutNameCheck(ARControl control)
        {
            // Parent is set before the insert, so the insert handlers and the section's
            // ControlAdded see the control already attached.
            control.Parent = _section;
            return List.Add(control);
        }

        public void AddRange(ARControl[] controls)
        {
            // Each control goes through Add. If the third control is a duplicate, the first two
            // stay added when the exception is thrown.
            foreach (var control in controls)
                Add(control);
        }

        public void Remove(ARControl control) => List.Remove(control);

        public bool Contains(ARControl control) => List.Contains(control);

        public int IndexOf(ARControl control) => List.IndexOf(control);

        /// <summary>Disposes the controls and empties the collection.</summary>
        public void Dispose()
        {
            // The loop walks a copy, so a control whose Dispose changes this collection does not
            // break the enumeration.
            foreach (ARControl control in ToArray())
                control.Dispose();
            // Clear raises OnClearComplete only. That gives one Version bump and one Changed, but
            // no per-control OnControlRemoved on the section.
            Clear();
        }

        public ARControl[] ToArray()
        {
            var controls = new ARControl[Count];
            List.CopyTo(controls, 0);
            return controls;
        }

        protected override void OnInsertComplete(int index, object value)
        {
            OnChanged();
            // This is a reference check. Another collection built on the same section still bumps
            // Version and raises Changed, but does not raise the section's events.
            if (this == _section.Controls)
                _section.OnControlAdded(new ARControlEventArgs((ARControl)value));
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            OnChanged();
            if (this == _section.Controls)
                _section.OnControlRemoved(new ARControlEventArgs((ARControl)value));
        }

        protected override void OnClearComplete() => OnChanged();

        private void OnChanged()
        {
            // Version is raised before the handlers run, so a Changed handler already sees the new
            // version.
            Version++;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Puts the styles of the controls under the style sheet.</summary>
        internal void SetStyleSheet(DDCssLib.StyleSheet styleSheet)
        {
            foreach (ARControl control in List)
                control.SetStyleSheet(styleSheet);
        }

        /// <summary>Reads the Control elements of a section's element; each one's Type attribute gives the kind of control.</summary>
        internal void ReadXml(XmlNode sectionNode, SectionReport report)
        {
            foreach (XmlNode node in sectionNode.ChildNodes)
            {
                // Text, comment and any other child nodes are skipped; only elements named Control
                // are read.
                if (node.NodeType != XmlNodeType.Element || node.Name != "Control")
                    continue;
                // A missing Type attribute becomes the empty string. It is not in the table, so
                // the load throws ReportException.
                var typeName = node.Attributes?.GetNamedItem("Type")?.Value ?? string.Empty;
                if (!ControlTypes.TryGetValue(typeName, out var create))
                    throw new ReportException("Unknown control type: " + typeName);
                var control = create();
                // The report and parent are set before ReadControlXml, so the control's reading
                // can reach them.
                control.m_theReport = report;
                control.Parent = _section;
                control.ReadControlXml(node);
                // No name check here, so a file with two controls of the same name still loads.
                // Each control still raises the insert handlers.
                AddWithoutNameCheck(control);
            }
        }

        /// <summary>Writes the controls as Control elements of the section's element.</summary>
        internal void WriteXml(XmlElement sectionNode)
        {
            foreach (ARControl control in List)
            {
                // The element is made by the section element's owning document and appended before
                // the control fills it.
                var controlNode = sectionNode.OwnerDocument.CreateElement("Control");
                sectionNode.AppendChild(controlNode);
                control.WriteControlXml(controlNode);
            }
        }
    }
}
