using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The style of a report item as the template writes it; each value may be an expression.
    /// Unset values are null.
    /// </summary>
    public class Style
    {
        public ExpressionInfo StyleName { get; set; }

        public ExpressionInfo Color { get; set; }

        public ExpressionInfo BackgroundColor { get; set; }

        public ExpressionInfo FontFamily { get; set; }

        public ExpressionInfo FontSize { get; set; }

        public ExpressionInfo FontStyle { get; set; }

        public ExpressionInfo FontWeight { get; set; }

        public ExpressionInfo TextDecoration { get; set; }

        public ExpressionInfo TextAlign { get; set; }

        public ExpressionInfo VerticalAlign { get; set; }

        public ExpressionInfo WrapMode { get; set; }

        public ExpressionInfo Format { get; set; }

        public ExpressionInfo WritingMode { get; set; }

        public ExpressionInfo Language { get; set; }

        /// <summary>The angle, in degrees, the item's text is turned by.</summary>
        public ExpressionInfo Angle { get; set; }

        public ExpressionInfo PaddingLeft { get; set; }

        public ExpressionInfo PaddingTop { get; set; }

        public ExpressionInfo PaddingRight { get; set; }

        public ExpressionInfo PaddingBottom { get; set; }

        public BorderProperties BorderStyle { get; set; } = new BorderProperties();

        public BorderProperties BorderColor { get; set; } = new BorderProperties();

        public BorderProperties BorderWidth { get; set; } = new BorderProperties();

        /// <summary>The border of all sides (the defaults of style, color and width); setting it sets those defaults.</summary>
        public Border Border
        {
            get => new Border(BorderStyle, BorderColor, BorderWidth);
            set
            {
                BorderStyle.Default = value.Style;
                BorderColor.Default = value.Color;
                BorderWidth.Default = value.Width;
            }
        }

        /// <summary>Sets the padding of all four sides.</summary>
        public void SetPaddings(ExpressionInfo padding)
        {
            PaddingLeft = padding;
            PaddingTop = padding;
            PaddingRight = padding;
            PaddingBottom = padding;
        }

        /// <summary>A copy whose border properties are copies too, so changing one style leaves the other as it was.</summary>
        public Style Clone()
        {
            var copy = (Style)MemberwiseClone();
            copy.BorderStyle = BorderStyle.Clone();
            copy.BorderColor = BorderColor.Clone();
            copy.BorderWidth = BorderWidth.Clone();
            return copy;
        }
    }
}
