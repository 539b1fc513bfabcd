/*
 * Holds a section report's parameters in one list and finds them by key, ignoring case; some come
 * from the layout and some from the markers of the data source's query. Parse adds a query-made
 * parameter for each new marker and records in ParseResult how the scan ended. ClearQueryCreated
 * drops those parameters again, and WriteXml leaves them out, so only layout parameters go back
 * into a saved layout. UpdateBoundFields gives each parameter's value, or else its default, to the
 * controls of a section whose DataField is "param:" followed by that key.
 */
using System;
using System.Collections;
using System.Xml;
using GrapeCity.ActiveReports.Internal;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// The parameters of a section report: those of the layout and those the markers of the data source's query
    /// make ("&lt;%Key|Prompt|Default|Type|PromptUser%&gt;", Type one of S, D, B).
    /// </summary>
    public class ParameterCollection : CollectionBase
    {
        /// <summary>How the markers of the last query parsed.</summary>
        public enum ParseResultCode
        {
            Success,
            /// <summary>
            /// Set when a "&lt;%" has no "%&gt;" after it; the scan stops there.
            /// </summary>
            MissingCloseParam,
            /// <summary>
            /// Set when a marker's text before its first '|' is empty, as in "&lt;%|Prompt%&gt;".
            /// </summary>
            MissingParamName,
            Custom
        }

        /// <summary>
        /// The owning report, fixed at construction; only the report makes the collection, since
        /// the constructor is internal.
        /// </summary>
        private readonly SectionReport _report;
        internal bool _userPromptingComplete;

        internal ParameterCollection(SectionReport report)
        {
            _report = report;
        }

        public event EventHandler Cleared;

        public event EventHandler LoadComplete;

        public Parameter this[int index] => (Parameter)List[index];

        /// <summary>
        /// Linear search that returns the first parameter whose key matches ignoring case, or null
        /// if none does; Parse relies on the null to skip markers already known.
        /// </summary>
        public Parameter this[string key]
        {
            get
            {
                foreach (Parameter parameter in List)
                {
                    if (string.Equals(parameter.Key, key, StringComparison.OrdinalIgnoreCase))
                        return parameter;
                }
                return null;
            }
        }

        /// <summary>The result of parsing the query's markers.</summary>
        public ParseResultCode ParseResult { get; private set; } = ParseResultCode.Success;

        /// <summary>Whether the parameters are to be asked for before the next run.</summary>
        internal bool NeedsPrompt { get; set; } = true;

        public int Add(Parameter parameter) => List.Add(parameter);

        public void Remove(Parameter parameter) => List.Remove(parameter);

        /// <summary>
        /// CollectionBase calls this after Clear has emptied the list, so Cleared listeners see an
        /// empty collection.
        /// </summary>
        protected override void OnClearComplete() => Cleared?.Invoke(this, EventArgs.Empty);

        /// <summary>Whether any parameter is to be asked of the user.</summary>
        internal bool AtLeastOneNeedsPrompt()
        {
            foreach (Parameter parameter in List)
            {
                if (parameter.PromptUser)
                    return true;
            }
            return false;
        }

        internal bool AtLeastOneQueryCreated()
        {
            foreach (Parameter parameter in List)
            {
                if (parameter.QueryCreated)
                    return true;
            }
            return false;
        }

        /// <summary>Drops the parameters the query made.</summary>
        internal void ClearQueryCreated()
        {
            // Walks backward so that RemoveAt only shifts items that have already been visited.
            for (int i = Count - 1; i >= 0; i--)
            {
                if (this[i].QueryCreated)
                    RemoveAt(i);
            }
            ParseResult = ParseResultCode.Success;
        }

        /// <summary>Marks the query as one whose markers are read when its command is built.</summary>
        internal void SetParameterQueryAsCustom() => ParseResult = ParseResultCode.Success;

        /// <summary>Makes a parameter of each marker of the query that names no parameter yet.</summary>
        internal void Parse(string query)
        {
            // Each parse starts from Success, so a result left by an earlier query does not
            // linger.
            ParseResult = ParseResultCode.Success;
            if (string.IsNullOrEmpty(query))
                return;
            int index = 0;
            while ((index = query.IndexOf("<%", index, StringComparison.Ordinal)) != -1)
            {
                // The search for "%>" starts after the "<%", so "<%%>" gives an empty marker
                // rather than a match inside the opening.
                int end = query.IndexOf("%>", index + 2, StringComparison.Ordinal);
                if (end == -1)
                {
                    ParseResult = ParseResultCode.MissingCloseParam;
                    return;
                }
                var parts = query.Substring(index + 2, end - index - 2).Split('|');
                // The index moves past "%>" before the checks below, so a skipped duplicate does
                // not stall the loop.
                index = end + 2;
                // Parameters added for earlier markers stay in the list when a later marker stops
                // the scan.
                if (parts[0].Length == 0)
                {
                    ParseResult = ParseResultCode.MissingParamName;
                    return;
                }
                // A key already present, whether from the layout or from an earlier marker, is
                // kept as it is. The first occurrence wins.
                if (this[parts[0]] != null)
                    continue;
                // Example: "<%Region|Sales region|West|S|False%>" gives Key Region, Prompt "Sales
                // region", Default West, Type String and no prompting. "<%Start%>" gives Prompt
                // Start, no default, String and prompting. A type starting with D or B, in any
                // case, selects Date or Boolean; any other type selects String.
                Add(new Parameter
                {
                    Key = parts[0],
                    Prompt = parts.Length > 1 ? parts[1] : parts[0],
                    DefaultValue = parts.Length > 2 ? parts[2] : null,
                    Type = parts.Length > 3 && parts[3].StartsWith("D", StringComparison.OrdinalIgnoreCase) ? Parameter.DataType.Date
                        : parts.Length > 3 && parts[3].StartsWith("B", StringComparison.OrdinalIgnoreCase) ? Parameter.DataType.Boolean : Parameter.DataType.String,
                    PromptUser = parts.Length <= 4 || !string.Equals(parts[4], "False", StringComparison.OrdinalIgnoreCase),
                    QueryCreated = true
                });
            }
        }

        /// <summary>Gives the controls of the section bound to "param:Key" the values of their parameters.</summary>
        internal void UpdateBoundFields(Section section)
        {
            foreach (ARControl control in section.Controls)
            {
                var dataField = control.DataField;
                // Controls without a DataField, or bound to anything other than a "param:" key,
                // are left alone; the prefix is matched ignoring case.
                if (dataField == null || !dataField.StartsWith("param:", StringComparison.OrdinalIgnoreCase))
                    continue;
                var parameter = this[dataField.Substring("param:".Length)];
                // A key with no parameter leaves the control untouched. A null Value falls back to
                // DefaultValue.
                if (parameter != null)
                    ((WatermarkImage)control).SetDefaultBoundValue(parameter.Value ?? parameter.DefaultValue);
            }
        }

        internal void FireLoadComplete() => LoadComplete?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// Raises each parameter's Disposed event but leaves the parameters in the list.
        /// </summary>
        internal void DestroyComponents()
        {
            foreach (Parameter parameter in List)
                parameter.Dispose();
        }

        /// <summary>Reads the Parameter elements of a layout's Parameters element.</summary>
        internal void ReadXml(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                // Text, comment and other non-Parameter children are skipped.
                if (child.NodeType != XmlNodeType.Element || child.Name != "Parameter")
                    continue;
                // Returns null for a missing attribute, which leaves the matching property null.
                string Attribute(string name) => child.Attributes?.GetNamedItem(name)?.Value;
                // PromptUser is off only for the exact text "False"; any other text, or no
                // attribute, leaves it on.
                var parameter = new Parameter
                {
                    Key = Attribute("Key"),
                    Prompt = Attribute("Prompt"),
                    DefaultValue = Attribute("DefaultValue"),
                    PromptUser = Attribute("PromptUser") != "False"
                };
                // Without a Type attribute the type stays String, the first enum value. A name is
                // matched ignoring case, and Enum.Parse throws for one it does not know.
                if (Attribute("Type") != null)
                    parameter.Type = (Parameter.DataType)Enum.Parse(typeof(Parameter.DataType), Attribute("Type"), true);
                Add(parameter);
            }
        }

        /// <summary>Writes the parameters of the layout (not those the query makes) as a Parameters element of the root.</summary>
        internal void WriteXml(XmlDocument layoutDoc)
        {
            var parametersNode = layoutDoc.CreateElement("Parameters");
            foreach (Parameter parameter in List)
            {
                // Query-made parameters are rebuilt by Parse from the query, so they are not
                // saved.
                if (parameter.QueryCreated)
                    continue;
                var node = layoutDoc.CreateElement("Parameter");
                // Key is always written, as empty text when null; Prompt and DefaultValue are
                // written only when set.
                PlatformHelper.WriteStringAttr(node, "Key", parameter.Key ?? string.Empty);
                if (parameter.Prompt != null)
                    PlatformHelper.WriteStringAttr(node, "Prompt", parameter.Prompt);
                if (parameter.DefaultValue != null)
                    PlatformHelper.WriteStringAttr(node, "DefaultValue", parameter.DefaultValue);
                PlatformHelper.WriteStringAttr(node, "Type", parameter.Type.ToString());
                if (!parameter.PromptUser)
                    PlatformHelper.WriteBoolAttr(node, "PromptUser", false);
                parametersNode.AppendChild(node);
            }
            // No empty Parameters element is added when every parameter came from the query.
            if (parametersNode.HasChildNodes)
                layoutDoc.DocumentElement.AppendChild(parametersNode);
        }
    }
}
