using System;

namespace GrapeCity.ActiveReports
{
    /// <summary>
    /// What the report does after a section is formatted; the default 7 does all three.
    /// </summary>
    [Flags]
    public enum LayoutAction
    {
        MoveLayout = 1,
        NextRecord = 2,
        PrintSection = 4
    }
}
