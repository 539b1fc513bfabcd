/*
 * Binds report section controls to data fields and keeps per-section grouping state while a report
 * runs. SetupBindings resolves each control's data field to an index into the report's field
 * collection once and stores the results per section. The UpdateBoundFields overloads and
 * UpdateBoundSubReports then push values for the current record into those controls and
 * subreports, either from live fields or from a ControlFieldCache. UpdateGroupValue,
 * HasGroupValueChanged and CacheGroupValue track when a section's group value changes between
 * records. RSUpdateTotals and RSUndoUpdateTotals feed each record's value into summary totals, or
 * take it back out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.SectionReportModel;
using GrapeCity.ActiveReports.Data;
namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// Holds one binding table per section and must be rebuilt with SetupBindings before any update
    /// or group method is called, because every other method reads the maps it builds.
    /// </summary>
    internal sealed class BindingLayer
    {
        /// <summary>
        /// Binding table for one section: Bindings, FieldIndex and DistinctIndex are parallel
        /// arrays, so entry i of each describes the same control.
        /// </summary>
        private sealed class BindingInfo
        {
            /// <summary>
            /// Controls of the section that take part in data binding, in the order they appear in
            /// the section's Controls collection.
            /// </summary>
            public ARControl[] Bindings;

            /// <summary>
            /// Resolved field index per bound control; -1 means the field was not found, which
            /// SetupBindings keeps only for free-form data. Charts and rich text boxes without a
            /// data field get 0 as a placeholder.
            /// </summary>
            public int[] FieldIndex;

            /// <summary>
            /// Index of the secondary field per control (a TextBox DistinctField or a Barcode
            /// SupplementDataField), or -1 when there is none.
            /// </summary>
            public int[] DistinctIndex;

            /// <summary>
            /// Index of the section's own group field in the report fields, or -1 when the section
            /// has no data field or it did not resolve.
            /// </summary>
            public int SectionGroupFieldIndex = -1;

            /// <summary>
            /// Most recent group value that UpdateGroupValue found to differ from the section's
            /// saved value.
            /// </summary>
            public object ProcessGroupValue;

            /// <summary>
            /// Group value as of the last CacheGroupValue call; HasGroupValueChanged compares it
            /// with ProcessGroupValue.
            /// </summary>
            public object CachedGroupVal;
        }

        private SectionReport _report;

        /// <summary>
        /// Data fields that begin with this prefix are never looked up in free-form data, either
        /// for control values or for group values.
        /// </summary>
        private const string PARAMETER_PREFIX = "param:";

        /// <summary>
        /// Lookup by section object, used by the section-based methods and by the totals methods.
        /// </summary>
        private Dictionary<Section, BindingInfo> _bindingMap = new Dictionary<Section, BindingInfo>();

        /// <summary>
        /// Holds the same BindingInfo objects in the order sections were enumerated, so position i
        /// matches _report.Sections[i]; the index-based group methods rely on that.
        /// </summary>
        private IList<BindingInfo> _indexToInfoMap = new List<BindingInfo>();

        public BindingLayer(SectionReport report)
        {
            _report = report;
        }

        /// <summary>
        /// Drops both maps and the report reference; the instance is not usable afterwards until
        /// SetupBindings runs, and that would also need a report.
        /// </summary>
        public void Dispose()
        {
            Clear();
            _report = null;
        }

        private void Clear()
        {
            _bindingMap = null;
            _indexToInfoMap = null;
        }

        /// <summary>
        /// Rebuilds both maps from scratch for every section, so it has to be called again whenever
        /// controls, data fields or the data source change. Each section's saved group value seeds
        /// both group slots, which means HasGroupValueChanged starts out false for a section that
        /// already had a value.
        /// </summary>
        public void SetupBindings()
        {
            Clear();
            _bindingMap = new Dictionary<Section, BindingInfo>();
            _indexToInfoMap = new List<BindingInfo>();
            // Field indexes stored below refer to positions in this collection, which can grow
            // during the loop when calculated fields are added.
            FieldCollection reportFields = _report.AllFieldsInternal();
            foreach (Section section in _report.Sections)
            {
                BindingInfo info = new BindingInfo
                {
                    CachedGroupVal = section.m_savedGroupValue
                };
                // ProcessGroupValue keeps whatever it held when there is no saved value; a new
                // BindingInfo starts with null.
                if (section.m_savedGroupValue != null)
                {
                    info.ProcessGroupValue = section.m_savedGroupValue;
                }
                // The section's group field index is resolved once here and read later by
                // UpdateGroupValue.
                if (!string.IsNullOrEmpty(section.m_dataField))
                {
                    info.SectionGroupFieldIndex = reportFields.IndexOf(section.m_dataField);
                }
                ArrayList boundControls = new ArrayList();
                ArrayList fieldIndexes = new ArrayList();
                ArrayList distinctIndexes = new ArrayList();
                foreach (ARControl control in section.Controls)
                {
                    string dataField = control.DataField;
                    if (!string.IsNullOrEmpty(dataField))
                    {
                        // A data field such as "=Price" that is not itself a field name is retried
                        // as "Price" after the leading "=" is removed and the rest trimmed.
                        int fieldIndex = reportFields.IndexOf(dataField);
                        if (fieldIndex == -1 && dataField.StartsWith("="))
                        {
                            dataField = dataField.Substring(1).Trim();
                            fieldIndex = reportFields.IndexOf(dataField);
                        }
                        if (fieldIndex != -1)
                        {
                            Field field = reportFields[fieldIndex];
                            // An unbound field whose formula is a plain name rather than an "="
                            // expression is redirected: its index becomes the position of that
                            // formula name in the data layer's Fields collection.
                            if (field.type == Field.Type.Unbound && field.Formula != null && !field.Formula.StartsWith("="))
                            {
                                fieldIndex = _report.DataLayer().Fields.IndexOf(field.Formula);
                            }
                        }
                        // Under free-form data the control is bound even when the field did not
                        // resolve, leaving -1 in FieldIndex so later updates fetch the value by
                        // name instead.
                        if (fieldIndex != -1 || _report.m_dataLayer.IsFreeForm)
                        {
                            boundControls.Add(control);
                            fieldIndexes.Add(fieldIndex);
                            // Exactly one distinct entry is added for each bound control so the
                            // three lists stay the same length.
                            if (control is TextBox)
                            {
                                TextBox textBox = (TextBox)control;
                                if (!string.IsNullOrEmpty(textBox.DistinctField))
                                {
                                    distinctIndexes.Add(reportFields.IndexOf(textBox.DistinctField));
                                }
                                else
                                {
                                    distinctIndexes.Add(-1);
                                }
                            }
                            else if (control is Barcode)
                            {
                                StoreBarcodeSupplementDataField((Barcode)control, reportFields, distinctIndexes);
                            }
                            else
                            {
                                distinctIndexes.Add(-1);
                            }
                        }
                        else if (fieldIndex == -1 && !_report.m_dataLayer.IsFreeForm && _report.m_dataLayer.DataSource is IList && !_report.m_dataLayer.IsListDataSourceNull)
                        {
                            // When the data source is a non-null IList and the name is still
                            // unknown, a calculated field is created for it, appended to the
                            // report fields and registered with the report's CalculatedFields; its
                            // new position becomes the control's field index.
                            boundControls.Add(control);
                            Field calculatedField = new Field(_report.m_dataLayer, dataField);
                            fieldIndex = reportFields.Add(calculatedField);
                            _report.CalculatedFields.Add(calculatedField);
                            fieldIndexes.Add(fieldIndex);
                            if (control is TextBox)
                            {
                                TextBox textBox2 = (TextBox)control;
                                if (!string.IsNullOrEmpty(textBox2.DistinctField))
                                {
                                    distinctIndexes.Add(reportFields.IndexOf(textBox2.DistinctField));
                                }
                                else
                                {
                                    distinctIndexes.Add(-1);
                                }
                            }
                            else if (control is Barcode)
                            {
                                StoreBarcodeSupplementDataField((Barcode)control, reportFields, distinctIndexes);
                            }
                            else
                            {
                                distinctIndexes.Add(-1);
                            }
                        }
                    }
                    else if (control is ChartControl)
                    {
                        // Charts and rich text boxes without a data field are still bound, with
                        // placeholder index 0, so that UpdateBoundFields reaches them on each
                        // record.
                        boundControls.Add(control);
                        fieldIndexes.Add(0);
                        distinctIndexes.Add(-1);
                    }
                    else if (control is RichTextBox)
                    {
                        RichTextBox richTextBox = (RichTextBox)control;
                        boundControls.Add(control);
                        fieldIndexes.Add(0);
                        distinctIndexes.Add(-1);
                        // The rich text box is initialized once here while bindings are being
                        // built.
                        richTextBox.Init();
                    }
                    else if (control is Barcode)
                    {
                        // A barcode with no DataField is bound only when it has a supplement
                        // field; its distinct slot then holds the supplement field's index.
                        Barcode barcode = (Barcode)control;
                        if (!string.IsNullOrEmpty(barcode.SupplementDataField))
                        {
                            boundControls.Add(control);
                            fieldIndexes.Add(0);
                            StoreBarcodeSupplementDataField(barcode, reportFields, distinctIndexes);
                        }
                    }
                }
                // Every branch above adds one entry to each of the three lists, so these arrays
                // always have equal lengths.
                info.Bindings = (ARControl[])boundControls.ToArray(typeof(ARControl));
                info.FieldIndex = (int[])fieldIndexes.ToArray(typeof(int));
                info.DistinctIndex = (int[])distinctIndexes.ToArray(typeof(int));
                // Adding to both maps here keeps the list position of each table in step with the
                // section enumeration.
                _bindingMap[section] = info;
                _indexToInfoMap.Add(info);
            }
        }

        /// <summary>
        /// Appends exactly one entry: the index of the barcode's supplement field, retried without
        /// a leading "=" as for data fields, or -1 when the field is empty or not found.
        /// </summary>
        private static void StoreBarcodeSupplementDataField(Barcode barcode, FieldCollection reportFields, IList distinctIndexList)
        {
            string dataField = barcode.SupplementDataField;
            int fieldIndex = -1;
            if (!string.IsNullOrEmpty(dataField))
            {
                fieldIndex = reportFields.IndexOf(dataField);
                if (fieldIndex == -1 && dataField.StartsWith("="))
                {
                    dataField = dataField.Substring(1).Trim();
                    fieldIndex = reportFields.IndexOf(dataField);
                }
            }
            distinctIndexList.Add(fieldIndex);
        }

        /// <summary>
        /// Points every bound subreport at the data for the current record of its parent, reading
        /// directly from the live data source.
        /// </summary>
        public void UpdateBoundSubReports(Section section)
        {
            BindingInfo info = _bindingMap[section];
            if (info == null)
            {
                return;
            }
            // A section with no bound controls has nothing to update.
            if (info.Bindings.Length == 0)
            {
                return;
            }
            int count = info.Bindings.Length;
            for (int i = 0; i < count; i++)
            {
                ARControl control = info.Bindings[i];
                if (!(control is SubReport))
                {
                    continue;
                }
                SubReport subReport = (SubReport)control;
                // For XML data the subreport's DataField selects a node list from the parent's XML
                // source, and the lookup throws if it fails.
                if (_report.DataSource is XMLDataSource)
                {
                    XmlNodeList xmlNodeList = (XmlNodeList)((XMLDataSource)_report.DataSource).Field(subReport.DataField, throwException: true);
                    // A loaded child report gets the node list on its XML data source, which is
                    // created first when it has none; an unloaded one keeps the list as
                    // DelayedBindingObject.
                    if (subReport.Report != null)
                    {
                        if (subReport.Report.DataSource == null)
                        {
                            subReport.Report.DataSource = new XMLDataSource();
                        }
                        ((XMLDataSource)subReport.Report.DataSource).NodeList = xmlNodeList;
                    }
                    else
                    {
                        subReport.DelayedBindingObject = xmlNodeList;
                    }
                }
                else if (subReport.Report != null)
                {
                    // For any other source the field value itself becomes the child report's data
                    // source.
                    subReport.Report.DataSource = _report.m_dataLayer.GetFieldValue(subReport.DataField, throwException: true);
                }
            }
        }

        /// <summary>
        /// Fills bound controls of a section from a ControlFieldCache rather than from the live
        /// data source, looking every value up by field name in the cache. A null section or an
        /// empty table does nothing.
        /// </summary>
        public void UpdateBoundFields(Section section, ControlFieldCache cache)
        {
            if (section == null)
            {
                return;
            }
            BindingInfo info = _bindingMap[section];
            if (info == null)
            {
                return;
            }
            if (info.Bindings.Length == 0)
            {
                return;
            }
            int count = info.Bindings.Length;
            for (int i = 0; i < count; i++)
            {
                ARControl control = info.Bindings[i];
                if (control is SubReport)
                {
                    SubReport subReport = (SubReport)control;
                    if (_report.DataSource is XMLDataSource)
                    {
                        if (subReport.Report != null)
                        {
                            // The cached value for the subreport's field is expected to be an
                            // XmlNodeList here.
                            XmlNodeList xmlNodeList = (XmlNodeList)cache.GetFieldValue(subReport.DataField);
                            if (subReport.Report.DataSource is XMLDataSource)
                            {
                                ((XMLDataSource)subReport.Report.DataSource).NodeList = xmlNodeList;
                            }
                            else
                            {
                                // A child report whose data source is not an XML source gets a new
                                // XMLDataSource before the node list is set.
                                subReport.Report.DataSource = new XMLDataSource();
                                ((XMLDataSource)subReport.Report.DataSource).NodeList = xmlNodeList;
                            }
                        }
                    }
                    else if (subReport.Report != null)
                    {
                        subReport.Report.DataSource = cache.GetFieldValue(subReport.DataField);
                    }
                }
                else
                {
                    // Charts and rich text boxes are left unchanged when values come from the
                    // cache.
                    if (control is ChartControl || control is RichTextBox)
                    {
                        continue;
                    }
                    string dataField = control.DataField;
                    // Index -1 marks a field that did not resolve at setup, so no primary value is
                    // set for it.
                    if (info.FieldIndex[i] != -1)
                    {
                        ((WatermarkImage)control).SetDefaultBoundValue(cache.GetFieldValue(dataField));
                    }
                    // The distinct field index is turned back into a field name so that the cache
                    // can be queried by name.
                    if (info.DistinctIndex[i] != -1)
                    {
                        ((WatermarkImage)control).SetSecondaryBoundValue(cache.GetFieldValue(_report.AllFieldsInternal()[info.DistinctIndex[i]].Name));
                    }
                }
            }
        }

        /// <summary>
        /// Fills bound controls of a section from the current record of the live data source,
        /// choosing the lookup by source kind: report fields for ordinary sources, IList lookups
        /// for list fields, and data layer lookups by name for free-form, CSV and JSON data.
        /// </summary>
        public void UpdateBoundFields(Section section)
        {
            BindingInfo info = _bindingMap[section];
            if (info == null)
            {
                return;
            }
            if (info.Bindings.Length == 0)
            {
                return;
            }
            // CSV and JSON sources skip the field-index paths below and take the name-based data
            // layer lookup instead.
            bool isCsv = _report.m_dataLayer.DataSource is CsvDataSource;
            bool isJson = _report.m_dataLayer.DataSource is JsonDataSource;
            FieldCollection reportFields = _report.AllFieldsInternal();
            int count = info.Bindings.Length;
            for (int i = 0; i < count; i++)
            {
                ARControl control = info.Bindings[i];
                if (control is SubReport)
                {
                    SubReport subReport = (SubReport)control;
                    if (_report.DataSource is XMLDataSource)
                    {
                        if (subReport.Report != null)
                        {
                            // Same node-list binding as in UpdateBoundSubReports, except that an
                            // unloaded child report is left alone here.
                            XmlNodeList xmlNodeList = (XmlNodeList)((XMLDataSource)_report.DataSource).Field(subReport.DataField, throwException: true);
                            if (subReport.Report.DataSource is XMLDataSource)
                            {
                                ((XMLDataSource)subReport.Report.DataSource).NodeList = xmlNodeList;
                            }
                            else
                            {
                                subReport.Report.DataSource = new XMLDataSource();
                                ((XMLDataSource)subReport.Report.DataSource).NodeList = xmlNodeList;
                            }
                        }
                    }
                    else if (subReport.Report != null)
                    {
                        subReport.Report.DataSource = _report.m_dataLayer.GetFieldValue(subReport.DataField, throwException: true);
                    }
                }
                else if (control is ChartControl)
                {
                    // A chart only refreshes its parameter values; with the placeholder index 0
                    // this happens on every update.
                    if (info.FieldIndex[i] != -1)
                    {
                        (control as ChartControl).UpdateParameterValues();
                    }
                }
                else
                {
                    if (info.FieldIndex[i] != -1 && control is RichTextBox && !isCsv && !isJson)
                    {
                        RichTextBox richTextBox = control as RichTextBox;
                        try
                        {
                            // The field value is applied only when the control's DataField names
                            // the resolved field, compared without regard to case, so a field
                            // reached through an "=" prefix or a formula redirect is skipped. Any
                            // exception here is ignored, and the rich text fields are refreshed
                            // from the whole field collection either way.
                            if (control.DataField != null && string.Compare(control.DataField, reportFields[info.FieldIndex[i]].Name, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                ((WatermarkImage)control).SetDefaultBoundValue(reportFields[info.FieldIndex[i]].Value);
                            }
                        }
                        catch (Exception)
                        {
                        }
                        richTextBox.UpdateFieldsValues(reportFields);
                    }
                    else if (info.FieldIndex[i] != -1 && !isCsv && !isJson)
                    {
                        // For a non-null IList source, list fields are read through the data
                        // layer; any other field supplies its current Value.
                        if (_report.m_dataLayer.DataSource is IList && !_report.m_dataLayer.IsListDataSourceNull)
                        {
                            int fieldIndex = info.FieldIndex[i];
                            Field field = reportFields[fieldIndex];
                            if (field != null && field.type == Field.Type.List)
                            {
                                // A negative ordinal means the list column has not been resolved
                                // yet; it is resolved once and then cached on the field.
                                if (field.ordinal < 0)
                                {
                                    field.ordinal = _report.m_dataLayer.GetListOrdinal(field.Name);
                                }
                                int dotIndex = -1;
                                string fieldName = field.Name;
                                if (fieldName != null)
                                {
                                    dotIndex = fieldName.IndexOf(".");
                                }
                                // Only dotted names such as "Customer.Name" are fetched again
                                // through GetListFieldValue, and that result is stored back into
                                // the field; plain names keep the field's current Value.
                                if (dotIndex >= 0)
                                {
                                    field.Value = _report.m_dataLayer.GetListFieldValue(field.Name, field.ordinal);
                                }
                                ((WatermarkImage)control).SetDefaultBoundValue(field.Value);
                            }
                            else
                            {
                                ((WatermarkImage)control).SetDefaultBoundValue(field.Value);
                            }
                        }
                        else
                        {
                            // The value is read by index, then passed through an unbound field
                            // named by the control's DataField when that field has a plain-name
                            // formula, so the control shows whatever the field returns after the
                            // assignment.
                            object value = reportFields[info.FieldIndex[i]].Value;
                            Field unboundField = reportFields[control.DataField];
                            if (unboundField != null && unboundField.type == Field.Type.Unbound && unboundField.Formula != null && !unboundField.Formula.StartsWith("="))
                            {
                                unboundField.Value = value;
                                value = unboundField.Value;
                            }
                            ((WatermarkImage)control).SetDefaultBoundValue(value);
                        }
                    }
                    else if (_report.m_dataLayer.IsFreeForm || isCsv || isJson)
                    {
                        // Reads by name from the data layer: CSV uses the name of the resolved
                        // report field, while free-form and JSON use the control's DataField. The
                        // second argument is true unless the control is a TextBox that has an
                        // OutputFormat.
                        TextBox textBox = control as TextBox;
                        bool noOutputFormat = true;
                        if (textBox != null)
                        {
                            noOutputFormat = string.IsNullOrEmpty(textBox.OutputFormat);
                        }
                        // Parameter references and empty fields get no value from the data layer.
                        if (!string.IsNullOrEmpty(control.DataField) && !control.DataField.StartsWith(PARAMETER_PREFIX))
                        {
                            ((WatermarkImage)control).SetDefaultBoundValue(_report.m_dataLayer.GetFieldValue(isCsv ? reportFields[info.FieldIndex[i]].Name : control.DataField, noOutputFormat));
                        }
                    }
                    // A resolved distinct field supplies the secondary value; under free-form data
                    // a TextBox DistinctField that did not resolve at setup is looked up by name
                    // instead.
                    if (info.DistinctIndex[i] != -1)
                    {
                        ((WatermarkImage)control).SetSecondaryBoundValue(reportFields[info.DistinctIndex[i]].Value);
                    }
                    else if (_report.m_dataLayer.IsFreeForm)
                    {
                        TextBox textBox2 = control as TextBox;
                        if (textBox2 != null && !string.IsNullOrEmpty(textBox2.DistinctField))
                        {
                            bool distinctNoOutputFormat = string.IsNullOrEmpty(textBox2.OutputFormat);
                            ((WatermarkImage)control).SetSecondaryBoundValue(_report.m_dataLayer.GetFieldValue(textBox2.DistinctField, distinctNoOutputFormat));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works out the current group value for the section at the given position and records it
        /// only when its text differs from the section's saved value. HasGroupValueChanged then
        /// reports a change until CacheGroupValue copies ProcessGroupValue into CachedGroupVal.
        /// </summary>
        public void UpdateGroupValue(int sectionIndex)
        {
            Section section = _report.Sections[sectionIndex];
            // This relies on the list order built by SetupBindings matching _report.Sections.
            BindingInfo info = _indexToInfoMap[sectionIndex];
            object groupValue = null;
            if (info.SectionGroupFieldIndex != -1)
            {
                Field field = _report.AllFieldsInternal()[info.SectionGroupFieldIndex];
                // Unbound group fields get their value from the section's group value script.
                if (field.type == Field.Type.Unbound)
                {
                    groupValue = section.RunGroupValueScript();
                }
                else
                {
                    // JSON sources are queried by field name, bypassing the field's stored value.
                    JsonDataSource jsonDataSource = _report.m_dataLayer.DataSource as JsonDataSource;
                    if (jsonDataSource != null)
                    {
                        groupValue = jsonDataSource.Field(field.Name);
                    }
                    else
                    {
                        groupValue = field.Value;
                        // A list field whose Value is still null is read from the IList source by
                        // ordinal, and the result is stored back on the field for later reads.
                        if (groupValue == null && field.type == Field.Type.List)
                        {
                            if (field.ordinal < 0)
                            {
                                field.ordinal = _report.m_dataLayer.GetListOrdinal(field.Name);
                            }
                            if (_report.m_dataLayer.DataSource is IList && !_report.m_dataLayer.IsListDataSourceNull)
                            {
                                groupValue = _report.m_dataLayer.GetListFieldValue(field.Name, field.ordinal);
                                field.Value = groupValue;
                            }
                        }
                    }
                }
            }
            else if (section.m_dataField != null && section.m_dataField.StartsWith("="))
            {
                // An "=" expression that did not resolve to a field is evaluated by the section's
                // group value script.
                groupValue = section.RunGroupValueScript();
            }
            else if (_report.m_dataLayer.IsFreeForm && !string.IsNullOrEmpty(section.m_dataField))
            {
                // Under free-form data a plain group field is looked up by name, and the lookup
                // throws if it fails; a parameter reference leaves the value null.
                if (!section.m_dataField.StartsWith(PARAMETER_PREFIX))
                {
                    groupValue = _report.m_dataLayer.GetFieldValue(section.m_dataField, throwException: true);
                }
            }
            else
            {
                // A section with no group field of any kind keeps its saved and processed values
                // unchanged.
                return;
            }
            // Values are compared as text, so int 5 and the string "5" count as equal, and null
            // counts the same as an empty string, so a change from null to "" is not recorded.
            string newText = ((groupValue != null) ? groupValue.ToString() : "");
            string savedText = ((section.m_savedGroupValue == null) ? "" : section.m_savedGroupValue.ToString());
            if (newText != savedText)
            {
                // Only a change updates both the section's saved value and ProcessGroupValue.
                section.m_savedGroupValue = groupValue;
                info.ProcessGroupValue = section.m_savedGroupValue;
            }
        }

        /// <summary>
        /// Marks the current processed group value as seen, so HasGroupValueChanged returns false
        /// until UpdateGroupValue records a new value.
        /// </summary>
        public void CacheGroupValue(int sectionIndex)
        {
            BindingInfo info = _indexToInfoMap[sectionIndex];
            info.CachedGroupVal = info.ProcessGroupValue;
        }

        /// <summary>
        /// Both null returns false; exactly one null returns true; otherwise the two values are
        /// compared as text, for example 5 and "5" give false. The table is looked up by section
        /// here, which is the same object the index list holds.
        /// </summary>
        public bool HasGroupValueChanged(int sectionIndex)
        {
            Section section = _report.Sections[sectionIndex];
            BindingInfo info = _bindingMap[section];
            if (info.ProcessGroupValue == null)
            {
                return info.CachedGroupVal != null;
            }
            if (info.CachedGroupVal == null)
            {
                return true;
            }
            return info.CachedGroupVal.ToString() != info.ProcessGroupValue.ToString();
        }

        /// <summary>
        /// For each summary total, finds the current record's value for the total's field, turns it
        /// into a double and adds it to the total, or queues it. Totals that have a distinct key go
        /// through the distinct variants. A null list does nothing.
        /// </summary>
        public void RSUpdateTotals(Section section, List<TotalsAggregator.SummaryTotal> totals)
        {
            if (totals == null)
            {
                return;
            }
            FieldCollection fields = _report.AllFieldsInternal();
            foreach (TotalsAggregator.SummaryTotal item in totals)
            {
                ARControl control = item.Control;
                // Bindings come from the total's own section, which may differ from the section
                // passed in; subreports, ReportInfo controls and sections with no bindings are
                // skipped.
                BindingInfo info = _bindingMap[_report.Sections[item.sectionIndex]];
                if (info == null || info.Bindings.Length == 0 || control is SubReport || control is ReportInfo)
                {
                    continue;
                }
                // A linear search by reference finds the control's slot; -1 means the control is
                // not bound in that section, so only the plain add or queue below applies.
                int bindingIndex = -1;
                for (int i = 0; i < info.Bindings.Length; i++)
                {
                    if (control == info.Bindings[i])
                    {
                        bindingIndex = i;
                        break;
                    }
                }
                object value = null;
                if (item.m_pField.DataField != null)
                {
                    if (fields.Contains(item.m_pField.DataField))
                    {
                        string dataField = item.m_pField.DataField;
                        Field field = fields[dataField];
                        if (field != null)
                        {
                            // Bound fields contribute their current Value directly.
                            if (field.type != Field.Type.Unbound)
                            {
                                value = field.Value;
                            }
                            else
                            {
                                // For an unbound field the passed section's control scripts run
                                // first, then those of the control's own parent section when that
                                // is a different section, so that script-set values are current
                                // before they are read.
                                section.RunControlScripts(_report);
                                Section parentSection = control.Parent as Section;
                                if (parentSection != null && parentSection != section)
                                {
                                    parentSection.RunControlScripts(_report);
                                }
                                // A formula is treated as the name of another field: that field's
                                // value is used when it exists, otherwise the unbound field's own
                                // value is kept.
                                if (field.Formula != null)
                                {
                                    dataField = field.Formula;
                                    value = field.Value;
                                    field = fields[dataField];
                                    if (field != null)
                                    {
                                        value = field.Value;
                                    }
                                }
                                else
                                {
                                    // With no formula, a null value falls back to the field's
                                    // DefaultValue.
                                    value = field.Value ?? field.DefaultValue;
                                }
                            }
                        }
                    }
                    else if (_report.m_dataLayer.IsFreeForm)
                    {
                        // Under free-form data a name that is not a report field is looked up
                        // without throwing.
                        value = _report.m_dataLayer.GetFieldValue(item.m_pField.DataField, throwException: false);
                    }
                }
                // Null and DBNull records are left out unless the total counts null values or is a
                // count without a data field.
                if ((value == null || value == DBNull.Value) && !item.GetCountNullValues() && !item.IsCountWithoutDataField())
                {
                    continue;
                }
                double dval;
                try
                {
                    TextBox textBox = control as TextBox;
                    // Count and DCount add 1.0 per record whatever the value is.
                    if (textBox != null && (textBox.SummaryFunc == SummaryFunc.Count || textBox.SummaryFunc == SummaryFunc.DCount))
                    {
                        dval = 1.0;
                    }
                    else if (value is double)
                    {
                        dval = (double)value;
                    }
                    else if (value is DateTime)
                    {
                        // Dates are summed as OLE Automation dates, for example midnight on 1
                        // January 1900 becomes 2.0, and the total is flagged so its result can be
                        // read as a date.
                        item.isDate = true;
                        dval = ((DateTime)value).ToOADate();
                    }
                    else
                    {
                        // Values that cannot be converted end up as 0.0 through the catch below;
                        // for example "abc" adds nothing to a sum but still counts as a record.
                        dval = Convert.ToDouble(value);
                    }
                }
                catch (Exception)
                {
                    dval = 0.0;
                }
                if (bindingIndex != -1)
                {
                    // The distinct path runs when the binding has a distinct index or when data is
                    // free-form.
                    if (info.DistinctIndex[bindingIndex] != -1 || _report.m_dataLayer.IsFreeForm)
                    {
                        object distinctValue = null;
                        // The distinct key comes from the report fields when the total's DataField
                        // is one of them, otherwise from a free-form lookup; a missing value
                        // becomes the empty-string key.
                        if (fields.Contains(item.m_pField.DataField) && item.m_pField.DistinctField != null)
                        {
                            distinctValue = fields[item.m_pField.DistinctField].Value;
                        }
                        else if (_report.m_dataLayer.IsFreeForm && item.m_pField.DistinctField != null)
                        {
                            distinctValue = _report.m_dataLayer.GetFieldValue(item.m_pField.DistinctField, throwException: false);
                        }
                        // Page totals, and running grand totals evaluated in a group header, are
                        // queued; every other total takes the value at once.
                        if (item.GetSMType() == SummaryType.PageTotal || (item.GetSMType() == SummaryType.GrandTotal && item.GetSMRunning() != 0 && section.Type == Document.Section.SectionType.GroupHeader))
                        {
                            item.DQueueVal(dval, (distinctValue == null) ? "" : distinctValue.ToString());
                        }
                        else
                        {
                            item.DAddNew(dval, (distinctValue == null) ? "" : distinctValue.ToString());
                        }
                        // Skipping the rest keeps a distinct total from also receiving the plain
                        // add or queue below.
                        continue;
                    }
                }
                if (item.GetSMType() == SummaryType.PageTotal || (item.GetSMType() == SummaryType.GrandTotal && item.GetSMRunning() != 0 && section.Type == Document.Section.SectionType.GroupHeader))
                {
                    item.QueueVal(dval);
                }
                else
                {
                    item.AddNew(dval);
                }
            }
        }

        /// <summary>
        /// Reverses RSUpdateTotals for one record and uses the same queue-or-add rule. Totals are
        /// matched to their own section's bindings by control.
        /// </summary>
        public void RSUndoUpdateTotals(Section section, List<TotalsAggregator.SummaryTotal> totals)
        {
            // Only the passed section's own table is checked here; a section with no bindings
            // undoes nothing.
            BindingInfo info = _bindingMap[section];
            if (info == null || info.Bindings.Length == 0 || totals == null)
            {
                return;
            }
            FieldCollection fields = _report.AllFieldsInternal();
            int count = totals.Count;
            for (int i = 0; i < count; i++)
            {
                TotalsAggregator.SummaryTotal total = totals[i];
                // Totals without a field description are skipped.
                if (total.m_pField == null)
                {
                    continue;
                }
                object value = null;
                if (fields.Contains(total.m_pField.DataField))
                {
                    value = fields[total.m_pField.DataField].Value;
                }
                else if (_report.m_dataLayer.IsFreeForm)
                {
                    value = _report.m_dataLayer.GetFieldValue(total.m_pField.DataField, throwException: false);
                }
                // Only DBNull is skipped; a null value converts to 0.0 and is still undone.
                if (value == DBNull.Value)
                {
                    continue;
                }
                double dval;
                try
                {
                    dval = Convert.ToDouble(value);
                }
                catch (Exception)
                {
                    dval = 0.0;
                }
                // Array.IndexOf finds the control's slot by reference, and -1 sends the total to
                // the plain undo calls.
                BindingInfo totalInfo = _bindingMap[_report.Sections[total.sectionIndex]];
                int bindingIndex = (totalInfo == null) ? -1 : Array.IndexOf(totalInfo.Bindings, total.Control);
                // Only a resolved distinct index selects the distinct undo here, with no separate
                // free-form case.
                if (bindingIndex != -1 && totalInfo.DistinctIndex[bindingIndex] != -1)
                {
                    object distinctValue = null;
                    if (fields.Contains(total.m_pField.DataField))
                    {
                        distinctValue = fields[total.m_pField.DistinctField].Value;
                    }
                    else if (_report.m_dataLayer.IsFreeForm)
                    {
                        distinctValue = _report.m_dataLayer.GetFieldValue(total.m_pField.DistinctField, throwException: false);
                    }
                    if (distinctValue == null)
                    {
                        // A missing distinct value is undone under an empty key, as it was added.
                        distinctValue = "";
                    }
                    // The same queue-or-add condition as RSUpdateTotals picks the matching undo
                    // call, so each value is taken back out the way it went in.
                    if (total.GetSMType() == SummaryType.PageTotal || (total.GetSMType() == SummaryType.GrandTotal && total.GetSMRunning() != 0 && section.Type == Document.Section.SectionType.GroupHeader))
                    {
                        total.UndoDQueueVal(dval, distinctValue.ToString());
                    }
                    else
                    {
                        total.UndoDAddNew(dval, distinctValue.ToString());
                    }
                }
                else if (total.GetSMType() == SummaryType.PageTotal || (total.GetSMType() == SummaryType.GrandTotal && total.GetSMRunning() != 0 && section.Type == Document.Section.SectionType.GroupHeader))
                {
                    total.UndoQueueVal(dval);
                }
                else
                {
                    total.UndoAddNew(dval);
                }
            }
        }
    }
}
