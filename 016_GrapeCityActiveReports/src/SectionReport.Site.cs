using System.ComponentModel;

namespace GrapeCity.ActiveReports
{
    public partial class SectionReport
    {
        /// <summary>The site of the report in a designer; null outside one.</summary>
        internal ISite Site => site;
    }
}
