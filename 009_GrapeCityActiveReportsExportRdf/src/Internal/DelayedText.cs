/*
 * Holds one text box whose drawing is postponed, together with the layout page, area, bounds and
 * page index it needs. RdfRenderingExtension.DrawDelayedText reads these entries from the render
 * context after all pages exist, skips those in hidden areas, and draws each onto
 * doc.Pages[PageIndex].
 */
using System.Drawing;
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
    internal class DelayedText
    {
        private readonly ITextBox _textBox;
        private readonly ILayoutPage _layoutPage;
        private readonly ILayoutArea _area;
        private readonly RectangleF _bounds;
        /// <summary>
        /// Zero-based index into the section document's pages; a change in this value between
        /// entries triggers a context reset.
        /// </summary>
        private readonly int _pageIndex;

        public DelayedText(ILayoutPage layoutPage, ILayoutArea area, RectangleF bounds, ITextBox textBox, int pageIndex)
        {
            _layoutPage = layoutPage;
            _area = area;
            _bounds = bounds;
            _textBox = textBox;
            _pageIndex = pageIndex;
        }

        public ITextBox TextBox
        {
            get { return _textBox; }
        }

        public ILayoutPage LayoutPage
        {
            get { return _layoutPage; }
        }

        public ILayoutArea Area
        {
            get { return _area; }
        }

        public RectangleF Bounds
        {
            get { return _bounds; }
        }

        public int PageIndex
        {
            get { return _pageIndex; }
        }
    }
}
