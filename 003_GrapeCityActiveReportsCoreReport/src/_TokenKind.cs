/*
 * Kinds of text token: identifiers, literals, numbers and punctuation.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    public enum _TokenKind
    {
        Ident,
        Literal,
        Number,
        Punctuation
    }
}
