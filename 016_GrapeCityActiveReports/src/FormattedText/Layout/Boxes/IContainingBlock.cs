using System.Drawing;

namespace GrapeCity.ActiveReports.FormattedText.Layout.Boxes
{
    /// <summary>
    /// The laid-out HTML content of a rich text box: measured in twips for a size, placed at a location and
    /// drawn through a render context.
    /// </summary>
    public interface IContainingBlock
    {
        PointF Location { get; set; }

        SizeF Size { get; }

        /// <summary>Whether the content has been measured since the last reset.</summary>
        bool HasSortedChildren { get; }

        void Reset();

        SizeF Measure(SizeF available);

        /// <summary>Draws the content at its location through the context.</summary>
        void Draw(GraphicsRenderContext context);
    }
}
