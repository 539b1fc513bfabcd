namespace GrapeCity.ActiveReports.FormattedText.Layout.Boxes
{
    /// <summary>
    /// The CSS list-style-type of a list item's marker.
    /// </summary>
    internal enum ListStyleType
    {
        None,
        Disc,
        Circle,
        Square,
        Decimal,
        DecimalLeadingZero,
        UpperLatin,
        LowerLatin,
        LowerGreek,
        Armenian,
        Georgian,
        UpperRoman,
        LowerRoman
    }
}
