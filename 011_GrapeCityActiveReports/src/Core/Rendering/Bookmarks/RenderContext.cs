using System;
using GrapeCity.ActiveReports.Layout;
using GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// What a layout is made in: the rule telling whether the n-th place of an item is its last
    /// one (null: every place is the last), the report section laid out, and, inside a fixed page,
    /// the size of the frame the item is laid out in.
    /// </summary>
    internal sealed class RenderContext
    {
        public Func<int, bool> IsLastPlace { get; set; }

        /// <summary>The section whose body is laid out: its width, page margins and body height.</summary>
        public ReportSection ReportSection { get; set; }

        /// <summary>The size of the frame an item of a fixed page is laid out in; null outside one.</summary>
        public Size<int>? SectionSize { get; set; }

        /// <summary>Whether the pages are collated: then a fixed page is laid out anew each time it is asked for.</summary>
        public bool IsCollated { get; set; }

        /// <summary>Whether the layout asked for is the blank rows that fill a table's frame.</summary>
        public bool IsFiller { get; set; }

        /// <summary>The context of an item laid out in a frame of a fixed page.</summary>
        public RenderContext EnterFplContext(Func<int, bool> isLastPlace, Size<int> size, bool isFiller) =>
            new RenderContext { IsLastPlace = isLastPlace, ReportSection = ReportSection, SectionSize = size, IsCollated = IsCollated, IsFiller = isFiller };
    }
}
