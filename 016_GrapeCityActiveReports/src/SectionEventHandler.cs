using System;

namespace GrapeCity.ActiveReports
{
    /// <summary>
    /// Handles the adding or removing of a section.
    /// </summary>
    public delegate void SectionEventHandler(object sender, SectionEventArgs e);
}
