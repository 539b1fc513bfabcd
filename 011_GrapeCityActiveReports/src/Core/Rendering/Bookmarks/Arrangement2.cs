using System;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// Which of its sides a container cell's content keeps to when the cell is larger or smaller than it.
    /// </summary>
    [Flags]
    internal enum Arrangement2
    {
        None = 0,
        All = 0xFF
    }
}
