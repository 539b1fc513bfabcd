using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The border of all sides of a style: reads and writes the defaults of its border style, color and width.
    /// </summary>
    public class Border
    {
        private readonly BorderProperties _style;
        private readonly BorderProperties _color;
        private readonly BorderProperties _width;

        public Border()
            : this(new BorderProperties(), new BorderProperties(), new BorderProperties())
        {
        }

        internal Border(BorderProperties style, BorderProperties color, BorderProperties width)
        {
            _style = style;
            _color = color;
            _width = width;
        }

        public ExpressionInfo Style
        {
            get => _style.Default;
            set => _style.Default = value;
        }

        public ExpressionInfo Color
        {
            get => _color.Default;
            set => _color.Default = value;
        }

        public ExpressionInfo Width
        {
            get => _width.Default;
            set => _width.Default = value;
        }
    }
}
