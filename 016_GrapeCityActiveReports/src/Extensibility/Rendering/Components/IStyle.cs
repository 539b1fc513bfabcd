/*
 * Gives the renderers a report item's evaluated style through getters only, so they read it and
 * never set it. Colors, font family, style and weight, alignment, wrap mode, format, writing mode
 * and language come as strings in the template's form, while font size, padding and border widths
 * are Length values.
 */
using GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// The evaluated style of a report item, with the values as the template writes them.
    /// </summary>
    public interface IStyle
    {
        string Color { get; }

        string BackgroundColor { get; }

        string FontFamily { get; }

        Length FontSize { get; }

        string FontStyle { get; }

        string FontWeight { get; }

        string TextDecoration { get; }

        string TextAlign { get; }

        string VerticalAlign { get; }

        string WrapMode { get; }

        string Format { get; }

        string WritingMode { get; }

        string Language { get; }

        Length PaddingLeft { get; }

        Length PaddingTop { get; }

        Length PaddingRight { get; }

        Length PaddingBottom { get; }

        /// <summary>
        /// Border style, color and width each come as a Default value plus one value for each of
        /// the left, top, right and bottom sides, and each is read separately.
        /// </summary>
        string DefaultBorderStyle { get; }

        string LeftBorderStyle { get; }

        string TopBorderStyle { get; }

        string RightBorderStyle { get; }

        string BottomBorderStyle { get; }

        string DefaultBorderColor { get; }

        string LeftBorderColor { get; }

        string TopBorderColor { get; }

        string RightBorderColor { get; }

        string BottomBorderColor { get; }

        Length DefaultBorderWidth { get; }

        Length LeftBorderWidth { get; }

        Length TopBorderWidth { get; }

        Length RightBorderWidth { get; }

        Length BottomBorderWidth { get; }
    }
}
