/*
 * Builds one laid-out page from its PageGeometry, all in twips. The constructor places the header,
 * body and footer as three top-level areas with no parent and no report item, each as wide as the
 * paper between the side margins. The paper properties simply read the geometry.
 */
using GrapeCity.ActiveReports.Extensibility.Layout;

namespace GrapeCity.ActiveReports.Layout
{
    /// <summary>
    /// A laid-out page, in twips: the paper, its margins, and the header, body and footer areas
    /// placed inside the margins.
    /// </summary>
    internal sealed class LayoutPage : ILayoutPrintPage
    {
        public LayoutPage(int pageNumber, PageGeometry geometry, float headerHeight, float footerHeight)
        {
            PageNumber = pageNumber;
            Geometry = geometry;
            // For example, Letter 12240 twips wide with 1440-twip side margins leaves 9360.
            var width = geometry.Width - geometry.LeftMargin - geometry.RightMargin;
            Header = new LayoutArea(this, null, null, "PageHeader", geometry.LeftMargin, geometry.TopMargin, width, headerHeight);
            // The body starts right under the header. BodyHeight never goes below one twip, even
            // when the header and footer overfill the page.
            BodyArea = new LayoutArea(this, null, null, "Body", geometry.LeftMargin, geometry.TopMargin + headerHeight, width, geometry.BodyHeight(headerHeight, footerHeight));
            // The footer is placed up from the bottom margin: 15840 − 1440 − 720 = 13680.
            Footer = new LayoutArea(this, null, null, "PageFooter", geometry.LeftMargin, geometry.Height - geometry.BottomMargin - footerHeight, width, footerHeight);
        }

        public PageGeometry Geometry { get; }

        public int PageNumber { get; }

        public float Width => Geometry.Width;

        public float Height => Geometry.Height;

        public LayoutArea Header { get; }

        public LayoutArea BodyArea { get; }

        public LayoutArea Footer { get; }

        ILayoutArea ILayoutPage.Header => Header;

        ILayoutArea ILayoutPage.BodyArea => BodyArea;

        ILayoutArea ILayoutPage.Footer => Footer;

        public float PaperWidth => Geometry.Width;

        public float PaperHeight => Geometry.Height;

        public PaperOrientation PaperOrientation => Geometry.Orientation;

        public float PaperLeftMargin => Geometry.LeftMargin;

        public float PaperTopMargin => Geometry.TopMargin;

        public float PaperRightMargin => Geometry.RightMargin;

        public float PaperBottomMargin => Geometry.BottomMargin;
    }
}
