using System;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// What a layout is made in: the rule telling whether the n-th place of an item is its last
    /// one (null: every place is the last).
    /// </summary>
    internal sealed class RenderContext
    {
        public Func<int, bool> IsLastPlace { get; set; }
    }
}
