/*
 * Draws an annotation's legend symbol as a horizontal line across the middle of the given
 * rectangle. The constructor stores the width, dash pattern and color, and builds the annotation
 * style once from them. render asks the symbol style builder for a legend style and applies it
 * inside a transform block before issuing the line.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
internal class AnnotationLegendSymbol : LegendSymbol, IAnnotationStyleHolder, ILegendSymbol
{
    private readonly double strokeWidth;
    private readonly string strokeDashArray;
    private readonly IColor color;
    private IStyle2 annotationStyle;

    public IStyle2 _annotationStyle
    {
        get => annotationStyle;
        private set => annotationStyle = value;
    }

    public AnnotationLegendSymbol(double? width, string strokeDashArray, IColor color)
        : base(null, OverlayLegendStyleBuilder._overlayLegendSymbolStyleBuilder())
    {
        // A null width falls back to a stroke width of 1.
        strokeWidth = width == null ? 1d : (double)width;
        this.strokeDashArray = strokeDashArray;
        this.color = color;
        _annotationStyle = BuildAnnotationStyle();
    }
 
    private IStyle2 BuildAnnotationStyle()
    {
        var dst = StyleBuilder._buildStyle();
        // With a null color, fill and stroke keep whatever values StyleBuilder._buildStyle
        // produced.
        if (color != null)
        {
            dst.Fill = color;
            dst.stroke = color;
        }
        if (strokeDashArray != null) dst.strokeDasharray = strokeDashArray;
        dst.strokeWidth = strokeWidth;
        return dst;
    }

    public override void render(IRenderSurface snapshot, IRectangle rect, IRenderState rp)
    {
        var dst = symbolStyleBuilder._buildLegendSymbolStyle(this, rp, false);

        snapshot.beginTransform();
        // The style is applied before the line is issued, inside the same transform block, and the
        // transform is restored last.
        StyleBuilder._applyAllStyle(snapshot, dst);
        // The line sits at the vertical midpoint; for example, Top 10 and height 20 give y = 20 at
        // both ends.
        snapshot.drawLine(rect.Left, rect.Top + rect.height / 2d, rect.right, rect.Top + rect.height / 2d, null, null);
        snapshot.restoreTransform();
    }
}
}
