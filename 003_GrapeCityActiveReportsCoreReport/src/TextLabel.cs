/*
 * Holds one piece of text with its position and a set of text-style values, and renders it onto a
 * render target. The style values are copied from the given style object at construction and can
 * be changed afterwards. draw writes all of them onto the target before rendering the string.
 */
using GrapeCity.DataVisualization.Chart;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    #region Text

    internal class TextLabel : ShapeBase2, ITextElement, IElement
    {
        #region Constructor

        public TextLabel(IContainerElement parent, string s, double x, double y, IStyle2 style, IRegion brush, IMatrix rectangle)
            : base(parent, brush, rectangle)
        {
            Text = s;
            OriginX = x;
            OriginY = y;
            // Values are copied once here, so later changes to the style object do not reach this
            // label.
            textOpacity = style.textOpacity;
            textFill = style.textFill;
            fontFamily = style.fontFamily;
            fontSize = style.fontSize;
            fontWeight = style.fontWeight;
            fontStyle = style.fontStyle;
            textOverline = style.textOverline;
            textLineThrough = style.textLineThrough;
            textUnderline = style.textUnderline;
            textWritingMode = style.textWritingMode;
        }

        #endregion

        public override void draw(IRenderTarget c)
        {
            // Every style property is assigned, including null ones, so values left on the target
            // by earlier drawing are overwritten.
            c.fontFamily = fontFamily;
            c.fontSize = fontSize;
            c.fontWeight = fontWeight;
            c.fontStyle = fontStyle;
            c.textOpacity = textOpacity;
            c.textFill = textFill;
            c.textOverline = textOverline;
            c.textLineThrough = textLineThrough;
            c.textUnderline = textUnderline;
            c.textWritingMode = textWritingMode;
            // The style must be set on the target before this call, which passes the position,
            // clipping and transform along with the string.
            c.renderString(Text, OriginX, OriginY, clipping, transform);
        }

        #region Fields

        public string Text { get; private set; }

        public double OriginX { get; private set; }

        public double OriginY { get; private set; }

        public double? textOpacity { get; set; }

        public string textFill { get; set; }

        public string fontFamily { get; set; }

        public string fontSize { get; set; }

        public string fontWeight { get; set; }

        public FontStyle? fontStyle { get; set; }

        public bool? textOverline { get; set; }

        public bool? textLineThrough { get; set; }

        public bool? textUnderline { get; set; }

        public TextWritingMode? textWritingMode { get; set; }

        #endregion
    }
    #endregion
}
