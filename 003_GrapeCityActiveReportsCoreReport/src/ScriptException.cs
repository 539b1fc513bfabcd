/*
 * Exception that keeps its text twice: in the base Message and in the public message field.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    #pragma warning disable 1591

    internal class ScriptException : Exception
    {
        public string message;

        public ScriptException()
            : this("")
        {
        }

        public ScriptException(string text)
            : base(text)
        {
            // The field holds its own reference, so assigning it later does not change Message.
            this.message = text;
        }
    }

    #pragma warning restore 1591
}
