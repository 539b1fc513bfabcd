using System;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// The style sheet of a section report, whose rules (classes such as Normal, Heading1) the styles of its
    /// controls inherit from.
    /// </summary>
    public class StyleSheet : IDisposable
    {
        internal StyleSheet(DDCssLib.StyleSheet styles)
        {
            Styles = styles;
        }

        /// <summary>The rules of the sheet.</summary>
        internal DDCssLib.StyleSheet Styles { get; }

        /// <summary>The number of rules.</summary>
        public int Count => Styles.Count;

        /// <summary>Removes all rules.</summary>
        public void Clear() => Styles.Clear();

        public void Dispose() => Styles.Dispose();
    }
}
