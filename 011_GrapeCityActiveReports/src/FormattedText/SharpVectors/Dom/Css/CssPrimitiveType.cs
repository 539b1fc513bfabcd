namespace GrapeCity.ActiveReports.FormattedText.SharpVectors.Dom.Css
{
    /// <summary>
    /// The unit of a CSS value.
    /// </summary>
    internal enum CssPrimitiveType
    {
        Ident,
        Number,
        Percentage,
        Ems,
        Px,
        Pt,
        Pc,
        In,
        Cm,
        Mm
    }
}
