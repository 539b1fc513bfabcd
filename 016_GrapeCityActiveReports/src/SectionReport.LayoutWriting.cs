/*
 * Builds the runtime links for cross-section lines and boxes, rejects duplicate component names,
 * and writes the report layout as XML, with a matching reader for the watermark element.
 * SaveXmlLayout replaces the document's content with a fresh root, sets report-level attributes,
 * then has each part append its own child element in a fixed order before clearing IsDirty.
 * FillCrossSectionControlList clears and refills the shared CrossSectionControls list. It also
 * adds paired virtual controls to the two sections each line or box spans. WriteXMLWatermark and
 * XMLReadWatermark use the same attribute names and the same encoder, so one undoes the other.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Xml;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Data;
using GrapeCity.ActiveReports.Internal;
using GrapeCity.ActiveReports.SectionReportModel;


namespace GrapeCity.ActiveReports
{
    /// <summary>
    /// The base class for bandedExpressionEngine reports where you can specify page size.
    /// </summary>
    public partial class SectionReport : MarshalByRefObject, IComponent, IDisposable, IStyleSheetProvider, ISupportInitialize, ICloneable
    {
        /// <summary>
        /// For each visible cross-section line or box, creates an internal counterpart linking its
        /// section to the mirrored section and adds it to CrossSectionControls. It then gives each
        /// of the two sections a virtual control sharing that counterpart's Identity: one at the
        /// control's Start, one at its End. When isSubReport is true, controls in the Detail
        /// section are ignored.
        /// </summary>
        internal void FillCrossSectionControlList(SectionCollection sections, bool isSubReport)
        {
            var crossSectionControls = CrossSectionControls;
            // Clearing first means repeated calls rebuild the list rather than add duplicate
            // entries.
            crossSectionControls.Clear();
            // Decide to use column walks on cross section.
            // (If a Detail with multi-column layout exists in the report.
            bool useColumnWalk = false;
            // First pass: column walking is turned on as soon as any Detail section has more than
            // one column; the loop stops at the first such section.
            foreach (object itm in sections)
            {
                if (itm as Detail is Detail detail)
                {
                    if (detail.ColumnCount > 1)
                    {
                        useColumnWalk = true;
                        break;
                    }
                }
            }
            foreach (Section section in sections)
            {
                // In a subreport the Detail section is skipped entirely, so none of its controls
                // produce cross-section entries.
                if (isSubReport && section.Type == GrapeCity.ActiveReports.Document.Section.SectionType.Detail)
                    continue;
                foreach (ARControl controlItm in section.Controls)
                {
                    if (!controlItm.Visible)
                        continue;
                    SectionReportModel.CrossSectionControl crossSectionControl = controlItm as SectionReportModel.CrossSectionControl;
                    if (null != crossSectionControl)
                    {
                        // The opposite section is found by position alone, using the index
                        // mirrored from the end of the collection (see GetOppositeSection).
                        var theOtherGuyOutThere = GetOppositeSection(sections, section);
                        // A control is left out only when all three hold: column walking is on,
                        // the owning section is a GroupHeader, and either that section or its
                        // opposite uses column layout. In every other case it is linked.
                        if (!useColumnWalk || !(section is GroupHeader) || !(section.m_bColumnLayout || theOtherGuyOutThere.m_bColumnLayout))
                        {
                            var peerA = Internal.SectionLayout.From(section);
                            var peerB = Internal.SectionLayout.From(theOtherGuyOutThere);
                            Internal.CrossSectionControl pds;
                            if (controlItm is CrossSectionLine)
                            {
                                var line = (CrossSectionLine)controlItm;
                                // Lines carry only weight, style and color into the internal line
                                // object.
                                pds = new Internal.CrossSectionLine2(peerA, peerB, line.LineWeight, line.LineStyle, line.LineColor);
                            }
                            else
                            {
                                var box = controlItm as CrossSectionBox;
                                // Cross-section controls that are neither a line nor a box are
                                // passed over without adding anything.
                                if (box == null)
                                    continue;
                                // Positions are verified before any of the box's values are read.
                                box.VerifyPositions();
                                // Each corner radius is divided by 72 and then doubled before
                                // being passed on. A missing default radius counts as 0.
                                pds = new Internal.CrossSectionBox2(peerA, peerB,
                                                box.Width,
                                                (box.Radius.Default ?? 0) / 72 * 2,
                                                (box.Radius.TopLeft / 72) * 2,
                                                (box.Radius.TopRight / 72) * 2,
                                                (box.Radius.BottomRight / 72) * 2,
                                                (box.Radius.BottomLeft / 72) * 2,
                                                box.LineWeight,
                                                box.LineStyle,
                                                box.LineColor,
                                                box.BackColor,
                                                box.CloseBorder);
                            }
                            crossSectionControls.Add(pds);
                            // The start and end markers are separate objects but carry the same
                            // Identity, which ties both back to the entry just added.
                            var vPDS = new Internal.IPositionedControl(pds.Identity);
                            vPDS.Location = crossSectionControl.Start;
                            var vPDD = new Internal.IPositionedControl(pds.Identity);
                            vPDD.Location = crossSectionControl.End;
                            section.AddVirtualControl(vPDS);
                            theOtherGuyOutThere.AddVirtualControl(vPDD);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the section at the mirrored index Count - IndexOf(header) - 1. For example, with
        /// 5 sections and the header at index 1, the result is the section at index 3; a section
        /// exactly in the middle maps to itself.
        /// </summary>
        private static Section GetOppositeSection(SectionCollection sections, Section header)
        {
            int index = sections.Count - sections.IndexOf(header) - 1;
            return sections[index];
        }

        /// <summary>
        /// Verifies that the name of the specified component is not already used in the report.
        /// </summary>
        /// <param name="component">The component</param>
        internal void VerifyReportComponentName(IComponent component)
        {
            // Compares the component's name against every section, every control in those
            // sections, every parameter key, every calculated field name and every component-tray
            // site name. The comparison ignores case. A match with the component itself is not a
            // conflict. The first real clash throws an Exception with that name.
            foreach (Section section in Sections)
            {
                if (string.Compare(GetComponentName(component), section.Name, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    if (!ReferenceEquals(component, section))
                        throw new Exception(string.Format(Resources.DuplicateComponentNameException, section.Name));
                }
                foreach (ARControl control in section.Controls)
                {
                    // Controls are matched by lowering both names rather than through
                    // string.Compare like the other checks.
                    if (GetComponentName(component).ToLower() == control.Name.ToLower())
                        if (!ReferenceEquals(component, control))
                            throw new Exception(string.Format(Resources.DuplicateComponentNameException, control.Name));
                }
            }
            foreach (Parameter parameter in Parameters)
            {
                if (0 == string.Compare(GetComponentName(component),
                        parameter.Key, StringComparison.InvariantCultureIgnoreCase) &&
                    !ReferenceEquals(component, parameter))
                {
                    throw new Exception(
                        string.Format(Resources.DuplicateComponentNameException, parameter.Key));
                }
            }
            foreach (Field calculatedField in CalculatedFields)
            {
                if (0 == string.Compare(GetComponentName(component), calculatedField.Name,
                    StringComparison.InvariantCultureIgnoreCase) &&
                    !ReferenceEquals(component, calculatedField))
                {
                    throw new Exception(
                        string.Format(Resources.DuplicateComponentNameException, calculatedField.Name));
                }
            }
            foreach (IComponent trayComponent in Components.Components)
            {
                if (string.Compare(GetComponentName(component), trayComponent.Site.Name, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    if (!ReferenceEquals(component, trayComponent))
                        throw new Exception(string.Format(Resources.DuplicateComponentNameException, trayComponent.Site.Name));
                }
            }
        }

        /// <summary>
        /// Gets the name of the specified component
        /// </summary>
        private string GetComponentName(IComponent component)
        {
            // The name comes from the first matching type in this order: report, section, control,
            // parameter (its Key), field. Any other component falls back to its site name, or to
            // an empty string when it has no site.
            if (component is SectionReport)
                return ((SectionReport)component).Name;
            if (component is Section)
                return ((Section)component).Name;
            if (component is ARControl)
                return ((ARControl)component).Name;
            if (component is Parameter)
                return ((Parameter)component).Key;
            if (component is Field)
                return ((Field)component).Name;
            if (component.Site != null)
                return component.Site.Name;
            return string.Empty;
        }


        /// <summary>
        /// LoadXml discards anything the document already held, so the output always starts from an
        /// empty ActiveReportsLayout root.
        /// </summary>
        private void SaveXmlLayout(XmlDocument layoutDoc)
        {
            layoutDoc.LoadXml(
              "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>" +
              "<ActiveReportsLayout></ActiveReportsLayout>");

            // store the layout version number
            //
            PlatformHelper.WriteStringAttr(layoutDoc.DocumentElement, "Version", 3.6m.ToString(CultureInfo.InvariantCulture));

            // write PrintWidth
            float ptPW = m_printWidth * 1440f;
            // The stored width is m_printWidth scaled by 1440. For example, a print width of 6.5
            // is written as 9360.
            PlatformHelper.WriteSingleAttr(layoutDoc.DocumentElement, "PrintWidth", ptPW);

            // All other report properties
            //
            if (expressionErrorMessage != null && expressionErrorMessage.Length > 0)
                PlatformHelper.WriteStringAttr(layoutDoc.DocumentElement, "ExprError", expressionErrorMessage);
            // Optional attributes are written only when they differ from the default: MaxPages
            // when nonzero, ShowParamUI only when false, culture only when set, CompatibilityMode
            // only when it is not GDI. MasterReport is always written.
            if (m_maxPages != 0)
                PlatformHelper.WriteLongAttr(layoutDoc.DocumentElement, "MaxPages", m_maxPages);

            PlatformHelper.WriteStringAttr(layoutDoc.DocumentElement, "DocumentName",
                ((GrapeCity.ActiveReports.Core.Document.DocumentBase<GrapeCity.ActiveReports.Document.Section.Page>)m_document).Name);
            // Script Lang
            PlatformHelper.WriteStringAttr(layoutDoc.DocumentElement, "ScriptLang", m_scriptLang);
            // Report Server Uri
            if (!string.IsNullOrEmpty(ReportServerUri))
                PlatformHelper.WriteStringAttr(layoutDoc.DocumentElement, "ReportServerUri", ReportServerUri);
            if (m_userData != null)
                PlatformHelper.WriteObjectAttr(layoutDoc.DocumentElement, "UserData", m_userData);
            if (m_bShowParamUI == false)
                PlatformHelper.WriteBoolAttr(layoutDoc.DocumentElement, "ShowParamUI", m_bShowParamUI);
            PlatformHelper.WriteBoolAttr(layoutDoc.DocumentElement, "MasterReport", masterReport);
            if (_cultureInfo != null)
                PlatformHelper.WriteStringAttr(layoutDoc.DocumentElement, "culture", _cultureInfo.Name);
            if (CompatibilityMode != CompatibilityModes.GDI)
                PlatformHelper.WriteStringAttr(layoutDoc.DocumentElement, "CompatibilityMode",
                    CompatibilityMode.ToString());
            // Child elements are appended in this order: style sheet, sections, component tray,
            // data sources, calculated fields, script, page settings, watermark, parameters.
            this.WriteXMLStyleSheet(layoutDoc);
            Sections.WriteXML(layoutDoc);
            WriteXMLComponentTray(layoutDoc);
            WriteXMLDataSource(layoutDoc);
            calculatedFields.WriteXML(layoutDoc);
            WriteXMLScript(layoutDoc, layoutDoc.DocumentElement, m_script);
            m_pageSettings.XMLWrite(layoutDoc);
            WriteXMLWatermark(layoutDoc);
            Parameters.WriteXml(layoutDoc);
            // The report is marked clean only after every part has been written.
            IsDirty = false;
        }

        /// <summary>
        /// Writes a DataSources element only for XML, CSV, JSON or DB data sources, or when a
        /// DataMember is set. Any other source without a DataMember produces no element at all.
        /// </summary>
        private void WriteXMLDataSource(XmlDocument layoutDoc)
        {
            string sDataMember = m_dataLayer.DataMember;
            if (!(this.DataSource is XMLDataSource || this.DataSource is CsvDataSource ||
                this.DataSource is JsonDataSource ||
                this.DataSource is DbDataSource || sDataMember != null))
                return;
            XmlElement xmlDataSource = layoutDoc.CreateElement("DataSources");
            layoutDoc.DocumentElement.AppendChild(xmlDataSource);
            if (m_dataLayer.DataMember != null)
            {
                xmlDataSource.SetAttribute("DataMember", m_dataLayer.DataMember);
            }
            // Sources that implement IXmlDataSource write their own content into the element, and
            // nothing further is added.
            if (this.DataSource is IXmlDataSource)
            {
                ((IXmlDataSource)this.DataSource).XmlWrite(layoutDoc, xmlDataSource);
                return;
            }
            // For a DataSet or DataView, only the site name is recorded, and only when the object
            // is a sited component.
            if (this.DataSource is DataSet || this.DataSource is DataView)
            {
                // The DataView allow add itself to source collection
                IComponent source = this.DataSource as IComponent;
                if (source != null && source.Site != null)
                {
                    xmlDataSource.SetAttribute("Name", source.Site.Name);
                }
            }
        }

        /// <summary>
        /// Writes one Style element per style sheet rule. Each carries the rule's class name as
        /// Name and its CSS text as Value.
        /// </summary>
        private void WriteXMLStyleSheet(XmlDocument layoutDoc)
        {
            int count = _styleSheet.Count;
            XmlElement xmlElement = layoutDoc.CreateElement("StyleSheet");
            XmlNode newChild = layoutDoc.DocumentElement.AppendChild(xmlElement);

            DDCssLib.StyleSheetRule normalStyle = _styleSheet.GetRuleByClassName("Normal");
            for (int n = 0; n < count; n++)
            {
                DDCssLib.StyleSheetRule ssr = _styleSheet[n];
                XmlElement doc = layoutDoc.CreateElement("Style");
                XmlAttribute xmlElementClassAttr = layoutDoc.CreateAttribute("Name");
                xmlElementClassAttr.Value = ssr.ClassName;
                doc.Attributes.Append(xmlElementClassAttr);
                xmlElementClassAttr = layoutDoc.CreateAttribute("Value");
                xmlElementClassAttr.Value = ssr.CSSText;
                doc.Attributes.Append(xmlElementClassAttr);

                // A Parent attribute is written only when the rule has a parent that is not the
                // "Normal" rule, so rules inheriting directly from Normal omit it.
                if (ssr.ParentStyleSheetRule != null && ssr.ParentStyleSheetRule != normalStyle)
                {
                    xmlElementClassAttr = layoutDoc.CreateAttribute("Parent");
                    xmlElementClassAttr.Value = ssr.ParentStyleSheetRule.ClassName;
                    doc.Attributes.Append(xmlElementClassAttr);

                }
                xmlElement.AppendChild(doc);
            }
        }

        private void WriteXMLScript(XmlDocument layoutDoc, XmlNode parent, string script)
        {
            // A null or empty script adds no Script element.
            if (script == null || script.Length == 0)
                return;

            // Round-tripping through UTF-8 replaces any characters that cannot be encoded, such as
            // unpaired surrogates, before the text goes into the CDATA section.
            byte[] data = System.Text.Encoding.UTF8.GetBytes(script);
            string strStuff = new string(System.Text.Encoding.UTF8.GetChars(data));

            var xmlScript = layoutDoc.CreateElement("Script");
            var cdataSection = layoutDoc.CreateCDataSection(strStuff);
            xmlScript.AppendChild(cdataSection);
            parent.AppendChild(xmlScript);
        }

        #region Watermark data handling(2007-10-23)

        private void WriteXMLWatermark(XmlDocument layoutDoc)
        {
            // Nothing is written when there is no watermark or it has no image.
            if (m_watermark == null || m_watermark.Image == null)
                return;

            XmlElement watermark = layoutDoc.CreateElement("Watermark3");

            // Alignment and size mode are stored as the integer values of their enums.
            // XMLReadWatermark casts them back.
            PlatformHelper.WriteI4Attr(watermark, "WatermarkAlignment", (int)m_watermarkAlignment);
            PlatformHelper.WriteI4Attr(watermark, "SizeMode", (int)m_watermarkSizeMode);
            PlatformHelper.WriteStringAttr(watermark, "WatermarkPrintOnPages", m_watermarkPrintOnPages);

            MemoryStream stream = new MemoryStream();
            if (m_watermark.Image != null)
            {
                m_watermark.SaveWithMagic(stream);
            }
            // The stream is rewound so the encoder reads the image data from its first byte.
            stream.Seek(0, SeekOrigin.Begin);

            // The encoded text goes into a CDATA section that XMLReadWatermark decodes with the
            // same encoder.
            string base64 = PlatformHelper.HexEncoder.Encode(stream, -1L);

            watermark.AppendChild(layoutDoc.CreateCDataSection(base64));
            layoutDoc.DocumentElement.AppendChild(watermark);
        }

        private void XMLReadWatermark(XmlNode node)
        {
            int imageAlignment = 0;
            // If an attribute is missing, the alignment defaults to Center and the size mode to
            // Clip. The same local variable is reused for both reads.
            if (ReportAttributes.ReadInt32(node, "WatermarkAlignment", ref imageAlignment))
            {
                m_watermarkAlignment = (PictureAlignment)imageAlignment;
            }
            else
            {
                m_watermarkAlignment = PictureAlignment.Center;
            }

            if (ReportAttributes.ReadInt32(node, "SizeMode", ref imageAlignment))
            {
                m_watermarkSizeMode = (SizeModes)imageAlignment;
            }
            else
            {
                m_watermarkSizeMode = SizeModes.Clip;
            }
            // Reset first, so a missing WatermarkPrintOnPages attribute leaves the field null
            // instead of keeping an earlier value.
            m_watermarkPrintOnPages = null;
            ReportAttributes.ReadString(node, "WatermarkPrintOnPages", ref m_watermarkPrintOnPages);
            string base64Str = PlatformHelper.ReadCDataUTF8(node);

            // when base64 data exists, convert it to stream.
            if (base64Str == null || base64Str.Length == 0)
            {
                m_watermark?.Dispose();
                m_watermark = null;
                return;
            }

            Stream dataSteram = PlatformHelper.HexEncoder.ConvertToStream(base64Str, 0);
            // An existing picture object is reused; a new one is created and attached to this
            // report only when none exists.
            if (m_watermark == null)
                m_watermark = new Picture() { m_theReport = this };

            // An empty decoded stream leaves the picture without loading any data into it.
            if (dataSteram.Length > 0)
                m_watermark.LoadWithMagic(dataSteram);

            dataSteram.Close();
            dataSteram.Dispose();
        }

        #endregion Watermark data handling(2007-10-23)
        #region Default Printer Settings and Initialization

        private float GetDefaultPrintWidth()
        {
            // The default width is parsed from a resource string with the invariant culture, so
            // the result does not depend on the current culture; a negative value such as "-2"
            // becomes 0.
            float printWidth = float.Parse(Resources.DefaultSectionReportPrintWidth, CultureInfo.InvariantCulture);
            if(printWidth < 0 )
                printWidth = 0;
            return printWidth;
        }
        #endregion
    }
}
