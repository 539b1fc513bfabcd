using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Internal;

namespace GrapeCity.ActiveReports.Layout
{
    /// <summary>
    /// The drawing contexts of the sections put on each page: where each section was drawn and where the points
    /// of its cross-section controls fell. From them the cross-section controls are drawn over the sections of
    /// a page once it is done.
    /// </summary>
    internal sealed class DrawContextStore
    {
        private readonly List<SectionDrawContext> _contexts = new List<SectionDrawContext>();
        private readonly HashSet<int> _open = new HashSet<int>();

        public void AddSectionDrawContext(SectionDrawContext context) => _contexts.Add(context);

        /// <summary>The contexts of the sections drawn on the page, top to bottom.</summary>
        public IList<SectionDrawContext> GetDrawContexts(Page page)
            => _contexts.Where(c => c.PageIdentifier == page.Identifier).OrderBy(c => c.PageOffset.Y).ToList();

        public void Clear()
        {
            _contexts.Clear();
            _open.Clear();
        }

        /// <summary>
        /// Draws each cross-section control of the report on the page: from its start point (or the top of the
        /// page's first section, when it started on an earlier page) to its end point (or the bottom of the
        /// page's last section, when it goes on to the next page).
        /// </summary>
        public void RenderCrossSectionControls(SectionReport report, Page page)
        {
            if (report == null)
                return;
            var contexts = GetDrawContexts(page);
            if (contexts.Count == 0)
                return;
            foreach (var control in report.CrossSectionControls)
            {
                var start = Find(contexts, control.Start.Identity, control.Identity);
                var end = Find(contexts, control.End.Identity, control.Identity);
                bool running = _open.Contains(control.Identity);
                if (start == null && end == null && !running)
                    continue;
                var first = contexts[0];
                var last = contexts[contexts.Count - 1];
                float x = (start ?? end)?.X ?? 0;
                var top = start ?? new PointF(x, first.PageOffset.Y);
                var bottom = end ?? new PointF(top.X, last.PageOffset.Y + (last.DrawEndPosition - last.DrawStartPosition));
                if (start != null && end == null)
                    _open.Add(control.Identity);
                if (end != null)
                    _open.Remove(control.Identity);
                control.Render(page, top, new PointF(top.X, bottom.Y), start != null, end != null);
            }
        }

        // The point on the page of the control's virtual control in the section's context, if it was drawn here.
        private static PointF? Find(IList<SectionDrawContext> contexts, int sectionIdentity, int controlIdentity)
        {
            foreach (var context in contexts.Where(c => c.SectionIdentity == sectionIdentity))
            {
                foreach (var position in context.ControlPositions.Where(p => p.ControlIdentity == controlIdentity))
                    return new PointF(context.PageOffset.X + position.Location.X, context.PageOffset.Y + position.Location.Y - context.DrawStartPosition);
            }
            return null;
        }
    }
}
