using System;
using System.Globalization;
using System.Text;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// A trendline equation or value as a chain of text items (function label, equals sign, numbers,
    /// variables, functions), laid out and drawn as one line of text.
    /// append links a term after this item and AddPrefix a factor to it; both return the item linked,
    /// so a chain is built left to right and the first item stands for the whole expression.
    /// </summary>
    internal class MathExpression
    {
        private readonly string text;
        private MathExpression next;
        private IRectangle bounds;
        private IStyle2 style;

        private MathExpression(string text)
        {
            this.text = text;
        }

        public static MathExpression FunctionLabel()
        {
            return new MathExpression("y");
        }

        public static MathExpression EqualsSign()
        {
            return new MathExpression(" = ");
        }

        public static MathExpression Variable(string name)
        {
            return new MathExpression(name);
        }

        public static MathExpression Cosine()
        {
            return new MathExpression(" cos ");
        }

        public static MathExpression Sine()
        {
            return new MathExpression(" sin ");
        }

        /// <summary>
        /// A coefficient; with omitUnit a coefficient of 1 is left out (and -1 shows as "-"), as before a factor.
        /// </summary>
        public static MathExpression _multiplyNum(double value, double digits, bool omitUnit)
        {
            return new MathExpression(FormatNumber(value, digits, omitUnit));
        }

        /// <summary>
        /// A term added to the expression: " + value" or " - |value|".
        /// </summary>
        public static MathExpression _addNum(double value, double digits, bool omitUnit)
        {
            return new MathExpression((value < 0 ? " - " : " + ") + FormatNumber(Math.Abs(value), digits, omitUnit));
        }

        private static string FormatNumber(double value, double digits, bool omitUnit)
        {
            if (omitUnit && value == 1)
            {
                return "";
            }
            if (omitUnit && value == -1)
            {
                return "-";
            }
            int decimals = (int)Math.Max(0, Math.Min(15, digits));
            return value.ToString("F" + decimals, CultureInfo.InvariantCulture);
        }

        public MathExpression append(MathExpression item)
        {
            Tail().next = item;
            return item;
        }

        public MathExpression AddPrefix(MathExpression factor)
        {
            return append(factor);
        }

        private MathExpression Tail()
        {
            MathExpression item = this;
            while (item.next != null)
            {
                item = item.next;
            }
            return item;
        }

        public override string ToString()
        {
            var result = new StringBuilder();
            for (MathExpression item = this; item != null; item = item.next)
            {
                result.Append(item.text);
            }
            return result.ToString();
        }

        /// <summary>
        /// Measures the expression in the given text style; its bounds end at the origin's baseline.
        /// </summary>
        public void preview(IRenderSurface surface, IStyle2 textStyle)
        {
            style = textStyle;
            surface.beginTransform();
            if (style != null)
            {
                StyleBuilder._applyStyle(surface, style);
            }
            ISize size = surface.measureSingleLineString(ToString());
            surface.restoreTransform();
            bounds = new Rectangle(0, -size.height, size.width, size.height);
        }

        public IRectangle CloneBounds()
        {
            return bounds == null ? new Rectangle(0, 0, 0, 0) : bounds.clone();
        }

        public void translate(double dx, double dy)
        {
            if (bounds != null)
            {
                bounds.offset(dx, dy);
            }
        }

        public void render(IRenderSurface surface)
        {
            if (bounds == null)
            {
                return;
            }
            surface.beginTransform();
            if (style != null)
            {
                StyleBuilder._applyStyle(surface, style);
            }
            surface.drawSingleLineString(ToString(), bounds.Left, bounds.bottom, null, null);
            surface.restoreTransform();
        }
    }
}
