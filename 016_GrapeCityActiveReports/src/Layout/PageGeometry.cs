using System;
using GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.ActiveReports.Layout
{
    /// <summary>
    /// The paper of a page in twips. An unset size is Letter (8.5 x 11 in); a landscape page is
    /// wider than high, so its sides are swapped when the template gives them the other way.
    /// </summary>
    internal sealed class PageGeometry
    {
        public PageGeometry(Length width, Length height, PaperOrientation orientation, Length left, Length top, Length right, Length bottom)
        {
            var w = width.IsUndefined ? 8.5f * 1440 : width.ToTwips();
            var h = height.IsUndefined ? 11f * 1440 : height.ToTwips();
            if ((orientation == PaperOrientation.Landscape) != (w > h))
            {
                var t = w;
                w = h;
                h = t;
            }
            Width = w;
            Height = h;
            Orientation = orientation;
            LeftMargin = left.ToTwips();
            TopMargin = top.ToTwips();
            RightMargin = right.ToTwips();
            BottomMargin = bottom.ToTwips();
        }

        public float Width { get; }

        public float Height { get; }

        public PaperOrientation Orientation { get; }

        public float LeftMargin { get; }

        public float TopMargin { get; }

        public float RightMargin { get; }

        public float BottomMargin { get; }

        public PageGeometry WithMargins(Page page) => new PageGeometry(
            new Length(Width / 1440, Length.Unit.Inch), new Length(Height / 1440, Length.Unit.Inch), Orientation,
            page.LeftMargin.IsUndefined ? new Length(LeftMargin / 1440, Length.Unit.Inch) : page.LeftMargin,
            page.TopMargin.IsUndefined ? new Length(TopMargin / 1440, Length.Unit.Inch) : page.TopMargin,
            page.RightMargin.IsUndefined ? new Length(RightMargin / 1440, Length.Unit.Inch) : page.RightMargin,
            page.BottomMargin.IsUndefined ? new Length(BottomMargin / 1440, Length.Unit.Inch) : page.BottomMargin);

        /// <summary>The height left for the body between the margins, header and footer; at least one twip.</summary>
        public float BodyHeight(float headerHeight, float footerHeight) => Math.Max(1, Height - TopMargin - BottomMargin - headerHeight - footerHeight);
    }
}
