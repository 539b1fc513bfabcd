using System;
using System.Linq;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Tablix;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// Lays a tablix out as the grid of its visible body rows over its body columns.
    /// </summary>
    internal sealed class TablixLayoutBuilder
    {
        private readonly RenderContext _context;
        private readonly ITablix _tablix;

        public TablixLayoutBuilder(RenderContext context, ITablix tablix)
        {
            _context = context;
            _tablix = tablix;
        }

        public LayoutList<LayoutList<LayoutCell>> BuildLayout()
        {
            var rows = _tablix.Body.Rows.Where(row => !row.Hidden).ToList();
            return GridPartitioner.Grid(_tablix, rows, _tablix.Body.Columns.ToList(), rows.Count, _context.IsLastPlace ?? (index => true));
        }
    }
}
