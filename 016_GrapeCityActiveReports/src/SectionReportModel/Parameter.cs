using System;
using System.ComponentModel;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// A parameter of a section report: its key, the prompt shown for it, its type, default and value. A
    /// parameter is made from a "&lt;%Key|Prompt|Default|Type|PromptUser%&gt;" marker of the data source's query,
    /// or read from the layout.
    /// </summary>
    public class Parameter : IComponent
    {
        /// <summary>The type of a parameter's value.</summary>
        public enum DataType
        {
            String,
            Date,
            Boolean
        }

        public event EventHandler Disposed;

        public ISite Site { get; set; }

        public string Key { get; set; }

        public string Prompt { get; set; }

        public DataType Type { get; set; }

        public string DefaultValue { get; set; }

        public object Value { get; set; }

        /// <summary>Whether the user is asked for the value.</summary>
        public bool PromptUser { get; set; } = true;

        /// <summary>Whether the parameter was made from the query of the data source.</summary>
        internal bool QueryCreated { get; set; }

        public void Dispose() => Disposed?.Invoke(this, EventArgs.Empty);
    }
}
