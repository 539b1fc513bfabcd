/*
 * Exposes a template style to renderers as an IStyle whose values are computed on every read: each
 * property takes one expression of the template style, evaluates it in the item's scope and
 * returns the result as text, or as a Length parsed from that text. Nothing is cached, so reading
 * a property twice evaluates its expression twice.
 */
using System;
using System.Globalization;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Layout
{
    /// <summary>
    /// The style of a placed item: the template's style values evaluated in the item's scope.
    /// </summary>
    internal sealed class RuntimeStyle : IStyle
    {
        /// <summary>
        /// Template style being read; never null after construction.
        /// </summary>
        private readonly Style _style;
        private readonly IExpressionScope _scope;

        public RuntimeStyle(Style style, IExpressionScope scope)
        {
            // A missing style becomes an empty one, so the getters read unset expressions instead
            // of failing on a null style.
            _style = style ?? new Style();
            _scope = scope;
        }

        /// <summary>
        /// Evaluates with the invariant culture, unlike RuntimeItem's Text, so a number such as 1.5
        /// keeps its period whatever the current culture; an absent expression yields null.
        /// </summary>
        private string Text(ExpressionInfo value) => value == null ? null : Convert.ToString(value.Evaluate(_scope), CultureInfo.InvariantCulture);

        /// <summary>
        /// A size goes through the same text, so an expression giving a string such as 10pt is
        /// parsed into a Length.
        /// </summary>
        private Length Size(ExpressionInfo value) => Length.Parse(Text(value));

        public string Color => Text(_style.Color);

        public string BackgroundColor => Text(_style.BackgroundColor);

        public string FontFamily => Text(_style.FontFamily);

        public Length FontSize => Size(_style.FontSize);

        public string FontStyle => Text(_style.FontStyle);

        public string FontWeight => Text(_style.FontWeight);

        public string TextDecoration => Text(_style.TextDecoration);

        public string TextAlign => Text(_style.TextAlign);

        public string VerticalAlign => Text(_style.VerticalAlign);

        public string WrapMode => Text(_style.WrapMode);

        public string Format => Text(_style.Format);

        public string WritingMode => Text(_style.WritingMode);

        public string Language => Text(_style.Language);

        public Length PaddingLeft => Size(_style.PaddingLeft);

        public Length PaddingTop => Size(_style.PaddingTop);

        public Length PaddingRight => Size(_style.PaddingRight);

        public Length PaddingBottom => Size(_style.PaddingBottom);

        /// <summary>
        /// Each side reads only its own expression and yields null when that side is unset; it does
        /// not fall back to the default here.
        /// </summary>
        public string DefaultBorderStyle => Text(_style.BorderStyle.Default);

        public string LeftBorderStyle => Text(_style.BorderStyle.Left);

        public string TopBorderStyle => Text(_style.BorderStyle.Top);

        public string RightBorderStyle => Text(_style.BorderStyle.Right);

        public string BottomBorderStyle => Text(_style.BorderStyle.Bottom);

        public string DefaultBorderColor => Text(_style.BorderColor.Default);

        public string LeftBorderColor => Text(_style.BorderColor.Left);

        public string TopBorderColor => Text(_style.BorderColor.Top);

        public string RightBorderColor => Text(_style.BorderColor.Right);

        public string BottomBorderColor => Text(_style.BorderColor.Bottom);

        public Length DefaultBorderWidth => Size(_style.BorderWidth.Default);

        public Length LeftBorderWidth => Size(_style.BorderWidth.Left);

        public Length TopBorderWidth => Size(_style.BorderWidth.Top);

        public Length RightBorderWidth => Size(_style.BorderWidth.Right);

        public Length BottomBorderWidth => Size(_style.BorderWidth.Bottom);
    }
}
